<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.tests.test_part_view" MasterPageFile="~/administrator/backend.Master" Title="Test part" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Test part</h2>
    <a href="/admin/english/test/part">Test parts</a>
    <div id="view"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/english/test/handler', name: 'part', id: Admin.id(), base: '/admin/english/test/part' });
    </script>
</asp:Content>
