<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.core.faq.faq_add" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <form id="form">
        <label>fullname <input name="fullname" /></label><br />
        <label>email <input name="email" /></label><br />
        <label>phone <input name="phone" /></label><br />
        <label>address <input name="address" /></label><br />
        <label>question <textarea name="question"></textarea></label><br />
        <label>answer <textarea name="answer"></textarea></label><br />
        <label>createdate <input name="createdate" /></label><br />
        <label>orderby <input type="number" name="orderby" /></label><br />
        <label><input type="checkbox" name="reply" /> reply</label><br />
        <label><input type="checkbox" name="active" /> active</label><br />
        <button type="submit">Save</button> <a href="/admin/faq">Back</a>
    </form>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/faq/handler', name: 'faq', id: <%= Id %>, base: '/admin/faq' });
    </script>
</asp:Content>
