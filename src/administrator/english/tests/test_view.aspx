<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.tests.test_view" MasterPageFile="~/administrator/backend.Master" Title="Test" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Test</h2>
    <a href="/admin/english/test">My tests</a>
    <div id="view"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/english/test/handler', name: 'test', id: Admin.id(), base: '/admin/english/test' });
    </script>
</asp:Content>
