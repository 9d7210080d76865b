<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.core.faq.faq_list" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <a href="/admin/faq/add">Add</a>
    <div id="list"></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.list({ handler: '/admin/faq/handler', name: 'faq', base: '/admin/faq', fields: ['faq_id', 'question', 'fullname', 'email', 'createdate', 'orderby', 'reply', 'active'] });
    </script>
</asp:Content>
