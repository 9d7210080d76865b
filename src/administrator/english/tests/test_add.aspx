<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.tests.test_add" MasterPageFile="~/administrator/backend.Master" Title="Test" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Test</h2>
    <a href="/admin/english/test">My tests</a>
    <form id="form">
        <p>Title <input type="text" name="title" /> Code <input type="text" name="code" /></p>
        <p>Course <select name="course_id"><option value=""></option></select></p>
        <p>Description <textarea name="description"></textarea></p>
        <p>Images <input type="text" name="images" /> Files <input type="text" name="files" /></p>
        <p>Time <input type="text" name="time" /> Order <input type="number" name="orderby" /></p>
        <p><label><input type="checkbox" name="isrequest" /> Login required</label> <label><input type="checkbox" name="active" /> Active</label></p>
        <button type="submit">Save</button>
    </form>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/english/test/handler', name: 'test', id: <%= Id %>, base: '/admin/english/test',
            selects: { course_id: 'course' } });
    </script>
</asp:Content>
