<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.advertisements.advertisements_add" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <form id="form">
        <label>url <input name="url" /></label><br />
        <label>images <input name="images" /></label><br />
        <label>width <input name="width" /></label><br />
        <label>height <input name="height" /></label><br />
        <label>orderby <input type="number" name="orderby" /></label><br />
        <label><input type="checkbox" name="active" /> active</label><br />
        <button type="submit">Save</button> <a href="/admin/advertisement">Back</a>
    </form>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/advertisement/handler', name: 'advertisement', id: <%= Id %>, base: '/admin/advertisement' });
    </script>
</asp:Content>
