<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.contact.contact_list" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <div id="list"></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.list({ handler: '/admin/contact/handler', name: 'contact', base: '/admin/contact', fields: ['contact_id', 'fullname', 'email', 'phone', 'datecontact', 'reply', 'active'] });
    </script>
</asp:Content>
