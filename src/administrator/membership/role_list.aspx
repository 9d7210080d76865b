<%@ Page Language="C#" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <a href="/admin/membership/role/add">Add</a>
    <div id="list"></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.list({ handler: '/admin/membership/handler', name: 'role', base: '/admin/membership/role', fields: ['role_id', 'name', 'module'], view: false, lock: false });
    </script>
</asp:Content>
