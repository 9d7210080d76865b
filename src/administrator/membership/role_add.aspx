<%@ Page Language="C#" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <form id="form">
        <label>name <input name="name" /></label><br />
        module_array <span id="module_array"></span><br />
        <button type="submit">Save</button> <a href="/admin/membership/role">Back</a>
    </form>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/membership/handler', name: 'role', id: Admin.id(), base: '/admin/membership/role', checks: { module_array: 'module' } });
    </script>
</asp:Content>
