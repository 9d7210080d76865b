<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.core.advertisements.advertisements_view" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <div id="view"></div>
    <a href="/admin/advertisement">Back</a>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/advertisement/handler', name: 'advertisement', id: <%= Id %>, base: '/admin/advertisement' });
    </script>
</asp:Content>
