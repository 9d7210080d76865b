<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.lectures.lecture_add" MasterPageFile="~/administrator/backend.Master" Title="Lecture" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Lecture</h2>
    <a href="/admin/english/lecture">Lectures</a>
    <form id="form">
        <p>Title <input type="text" name="title" /></p>
        <p>Topic <select name="table_id"></select></p>
        <p>Description <textarea name="description"></textarea></p>
        <p>English <textarea name="english"></textarea></p>
        <p>Vietnamese <textarea name="vietnam"></textarea></p>
        <p>Note <textarea name="note"></textarea></p>
        <p>Images <input type="text" name="images" /> Files <input type="text" name="files" /></p>
        <p>Created <input type="text" name="createdate" /> Order <input type="number" name="orderby" /> Hits <input type="number" name="hit" /></p>
        <p>Format <select name="format" onchange="questions(this.value)"><option value=""></option></select></p>
        <p>Questions <span id="question_array_id"></span></p>
        <p>Codes <span id="code_array_id"></span></p>
        <p><label><input type="checkbox" name="ishot" /> Hot</label> <label><input type="checkbox" name="isspecial" /> Special</label>
            <label><input type="checkbox" name="ishome" /> Home</label> <label><input type="checkbox" name="active" /> Active</label></p>
        <button type="submit">Save</button>
    </form>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var h = '/admin/english/lecture/handler';
        function questions(f) {
            Admin.json(h, { cmd: f }, function (d) {
                document.getElementById('question_array_id').innerHTML = d.map(function (a) {
                    return '<label><input type="checkbox" name="question_array_id" value="' + Admin.esc(a.id) + '"> ' + Admin.esc(a.title) + '</label> ';
                }).join('');
            });
        }
        Admin.form({ handler: h, name: 'lecture', id: <%= Id %>, base: '/admin/english/lecture',
            selects: { table_id: 'table', format: 'format' }, checks: { question_array_id: 'question', code_array_id: 'code' } });
    </script>
</asp:Content>
