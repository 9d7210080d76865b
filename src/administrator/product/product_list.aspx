<%@ Page Language="C#" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <a href="/admin/product/add">Add</a>
    <form id="search"><input name="keyword" /> <button type="submit">Search</button></form>
    <div id="list"></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var list = Admin.list({ handler: '/admin/product/handler', name: 'product', base: '/admin/product', fields: ['product_id', 'title', 'createdate', 'hit', 'orderby', 'active'], view: false });
        document.getElementById('search').onsubmit = function () { list.load({ search_product: 1, keyword: this.keyword.value }); return false; };
    </script>
</asp:Content>
