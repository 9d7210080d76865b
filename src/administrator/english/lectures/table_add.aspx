<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.lectures.table_add" MasterPageFile="~/administrator/backend.Master" Title="Topic" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Topic</h2>
    <a href="/admin/english/table">Topics</a>
    <form id="form">
        <p>Title <input type="text" name="title" /> Code <input type="text" name="code" /></p>
        <p>Parent <select name="parent"><option value=""></option></select></p>
        <p>Course <select name="course_id"></select></p>
        <p>Level <select name="level"><option value=""></option></select></p>
        <p>Description <textarea name="description"></textarea></p>
        <p>Images <input type="text" name="images" /> Files <input type="text" name="files" /></p>
        <p>Order <input type="number" name="orderby" /> Hits <input type="number" name="hit" /></p>
        <p><label><input type="checkbox" name="isspecial" /> Special</label> <label><input type="checkbox" name="ishome" /> Home</label>
            <label><input type="checkbox" name="active" /> Active</label></p>
        <button type="submit">Save</button>
    </form>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/english/lecture/handler', name: 'table', id: <%= Id %>, base: '/admin/english/table',
            selects: { parent: 'recursive', course_id: 'course', level: 'level' } });
    </script>
</asp:Content>
