<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.core.faq.faq_view" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <div id="view"></div>
    <a href="/admin/faq">Back</a>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/faq/handler', name: 'faq', id: Admin.id(), base: '/admin/faq' });
    </script>
</asp:Content>
