<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.categories.category_add" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <form id="form">
        <label>title <input name="title" /></label><br />
        <label>parent <select name="parent"><option value=""></option></select></label><br />
        <label>options <select name="options"><option>news</option><option>product</option><option>introduction</option></select></label><br />
        <label>orderby <input type="number" name="orderby" /></label><br />
        <label><input type="checkbox" name="ismenu" /> ismenu</label><br />
        <label><input type="checkbox" name="ishome" /> ishome</label><br />
        <label><input type="checkbox" name="active" /> active</label><br />
        <label>metakeyword <input name="metakeyword" /></label><br />
        <label>metadescription <input name="metadescription" /></label><br />
        <button type="submit">Save</button> <a href="/admin/category">Back</a>
    </form>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/category/handler', name: 'category', id: <%= Id %>, base: '/admin/category', selects: { parent: 'parent' } });
    </script>
</asp:Content>
