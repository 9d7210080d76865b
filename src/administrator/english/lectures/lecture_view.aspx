<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.lectures.lecture_view" MasterPageFile="~/administrator/backend.Master" Title="Lecture" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Lecture</h2>
    <a href="/admin/english/lecture">Lectures</a>
    <div id="view"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/english/lecture/handler', name: 'lecture', id: Admin.id(), base: '/admin/english/lecture' });
    </script>
</asp:Content>
