<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.practices.practice_add" MasterPageFile="~/administrator/backend.Master" Title="Practice" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Practice</h2>
    <a href="/admin/english/practice">Courses and practices</a>
    <form id="form">
        <p>Title <input type="text" name="title" /></p>
        <p>Course <select name="course_id"></select></p>
        <p>Description <textarea name="description"></textarea></p>
        <button type="submit">Save</button>
    </form>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/english/course/handler', name: 'practice', id: <%= Id %>, base: '/admin/english/practice',
            selects: { course_id: 'course' } });
    </script>
</asp:Content>
