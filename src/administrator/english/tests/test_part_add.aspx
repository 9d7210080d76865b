<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.tests.test_part_add" MasterPageFile="~/administrator/backend.Master" Title="Test part" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Test part</h2>
    <a href="/admin/english/test/part">Test parts</a>
    <form id="form">
        <p>Title <input type="text" name="title" /></p>
        <p>Test <select name="test_id"></select></p>
        <p>Description <textarea name="description"></textarea></p>
        <p>Images <input type="text" name="images" /> Files <input type="text" name="files" /> Order <input type="number" name="orderby" /></p>
        <p>Format <select name="format" onchange="questions(this.value)"><option value=""></option></select></p>
        <p>Questions <span id="question_array_id"></span></p>
        <p><label><input type="checkbox" name="ishome" /> Home</label> <label><input type="checkbox" name="active" /> Active</label></p>
        <button type="submit">Save</button>
    </form>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var h = '/admin/english/test/handler';
        function questions(f) {
            Admin.json(h, { cmd: f }, function (d) {
                document.getElementById('question_array_id').innerHTML = d.map(function (a) {
                    return '<label><input type="checkbox" name="question_array_id" value="' + Admin.esc(a.id) + '"> ' + Admin.esc(a.title) + '</label> ';
                }).join('');
            });
        }
        Admin.form({ handler: h, name: 'part', id: <%= Id %>, base: '/admin/english/test/part',
            selects: { test_id: 'test', format: 'format' }, checks: { question_array_id: 'question' } });
    </script>
</asp:Content>
