<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.teacher.teacher_view" MasterPageFile="~/administrator/backend.Master" Title="Teacher" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Teacher</h2>
    <a href="/admin/english/teacher">Teachers</a>
    <div id="view"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/english/teacher/handler', name: 'teacher', id: Admin.id(), base: '/admin/english/teacher' });
    </script>
</asp:Content>
