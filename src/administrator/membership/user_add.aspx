<%@ Page Language="C#" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <form id="form">
        <label>username <input name="username" /></label><br />
        <label>password <input name="password" /></label><br />
        <label>email <input name="email" /></label><br />
        <label>role_id <select name="role_id"><option value=""></option></select></label><br />
        <label>startdate <input name="startdate" /></label><br />
        <label>options <input name="options" /></label><br />
        <label><input type="checkbox" name="isadmin" /> isadmin</label><br />
        <label><input type="checkbox" name="active" /> active</label><br />
        <button type="submit">Save</button> <a href="/admin/membership/user">Back</a>
    </form>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/membership/handler', name: 'user', id: Admin.id(), base: '/admin/membership/user', selects: { role_id: 'role' } });
    </script>
</asp:Content>
