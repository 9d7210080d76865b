<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.categories.category_view" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <div id="view"></div>
    <a href="/admin/category">Back</a>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/category/handler', name: 'category', id: <%= Id %>, base: '/admin/category' });
    </script>
</asp:Content>
