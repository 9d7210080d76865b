<%@ Page Language="C#" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <a href="/admin/membership/user/add">Add</a>
    <a href="/admin/membership/role">Roles</a>
    <select id="code"><option>All</option></select>
    <form id="search"><input name="keyword" /> <button type="submit">Search</button></form>
    <div id="list"></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var list = Admin.list({ handler: '/admin/membership/handler', name: 'user', base: '/admin/membership/user', fields: ['user_id', 'username', 'email', 'role_name', 'code', 'startdate', 'isadmin', 'active'], view: false });
        document.getElementById('search').onsubmit = function () { list.load({ search: 1, keyword: this.keyword.value }); return false; };
        var code = document.getElementById('code');
        Admin.json('/admin/membership/handler', { view_code: 1 }, function (d) { d.forEach(function (c) { code.add(new Option(c.title, c.code)); }); });
        code.onchange = function () { list.load({ code: this.value }); };
    </script>
</asp:Content>
