<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.contact.contact_add" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <div id="view"></div>
    <form id="form">
        <label><input type="checkbox" name="reply" /> reply</label><br />
        <label>comment <textarea name="comment"></textarea></label><br />
        <button type="submit">Save</button> <a href="/admin/contact">Back</a>
    </form>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/contact/handler', name: 'contact', id: <%= Id %> });
        Admin.form({ handler: '/admin/contact/handler', name: 'contact', id: <%= Id %>, base: '/admin/contact' });
    </script>
</asp:Content>
