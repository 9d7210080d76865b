<%@ Page Language="C#" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <a href="/admin/introduction/add">Add</a>
    <form id="search"><input name="keyword" /> <button type="submit">Search</button></form>
    <div id="list"></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var list = Admin.list({ handler: '/admin/introduction/handler', name: 'introduction', base: '/admin/introduction', fields: ['introduction_id', 'title', 'date', 'hit', 'orderby', 'ishome', 'active'], view: false });
        document.getElementById('search').onsubmit = function () { list.load({ search_introduction: 1, keyword: this.keyword.value }); return false; };
    </script>
</asp:Content>
