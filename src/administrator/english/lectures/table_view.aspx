<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.lectures.table_view" MasterPageFile="~/administrator/backend.Master" Title="Topic" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Topic</h2>
    <a href="/admin/english/table">Topics</a>
    <div id="view"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/english/lecture/handler', name: 'table', id: Admin.id(), base: '/admin/english/table' });
    </script>
</asp:Content>
