<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.contact.contact_view" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <div id="view"></div>
    <a href="/admin/contact">Back</a>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/contact/handler', name: 'contact', id: <%= Id %>, base: '/admin/contact' });
    </script>
</asp:Content>
