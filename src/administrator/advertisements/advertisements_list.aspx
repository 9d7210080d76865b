<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.advertisements.advertisements_list" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <a href="/admin/advertisement/add">Add</a>
    <div id="list"></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.list({ handler: '/admin/advertisement/handler', name: 'advertisement', base: '/admin/advertisement', fields: ['advertisement_id', 'url', 'images', 'width', 'height', 'orderby', 'active'] });
    </script>
</asp:Content>
