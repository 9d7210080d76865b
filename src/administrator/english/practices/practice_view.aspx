<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.practices.practice_view" MasterPageFile="~/administrator/backend.Master" Title="Practice" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Practice</h2>
    <a href="/admin/english/practice">Courses and practices</a>
    <div id="view"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/english/course/handler', name: 'practice', id: Admin.id(), base: '/admin/english/practice' });
    </script>
</asp:Content>
