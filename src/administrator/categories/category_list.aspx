<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.categories.category_list" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <a href="/admin/category/add">Add</a>
    <div id="list"></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.list({ handler: '/admin/category/handler', name: 'category', base: '/admin/category', fields: ['category_id', 'level', 'title', 'options', 'orderby', 'ismenu', 'ishome', 'active'] });
    </script>
</asp:Content>
