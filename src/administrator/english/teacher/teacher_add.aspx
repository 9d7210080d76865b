<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.teacher.teacher_add" MasterPageFile="~/administrator/backend.Master" Title="Teacher" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Teacher</h2>
    <a href="/admin/english/teacher">Teachers</a>
    <form id="form">
        <p>Full name <input type="text" name="fullname" /> Technique <input type="text" name="technique" /></p>
        <p>Avatar <input type="text" name="avatar" /> Order <input type="number" name="orderby" /></p>
        <p>Description <textarea name="description"></textarea></p>
        <p><label><input type="checkbox" name="active" /> Active</label></p>
        <button type="submit">Save</button>
    </form>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/english/teacher/handler', name: 'teacher', key: 'id', id: <%= Id %>, base: '/admin/english/teacher' });
    </script>
</asp:Content>
