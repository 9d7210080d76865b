<%@ Page Language="C#" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <form id="form">
        <label>category_id <select name="category_id"><option value=""></option></select></label><br />
        <label>title <input name="title" /></label><br />
        <label>contents <textarea name="contents"></textarea></label><br />
        <label>date <input name="date" /></label><br />
        <label>metakeyword <input name="metakeyword" /></label><br />
        <label>metadescription <input name="metadescription" /></label><br />
        <label>orderby <input type="number" name="orderby" /></label><br />
        <label><input type="checkbox" name="ishome" /> ishome</label><br />
        <label><input type="checkbox" name="active" /> active</label><br />
        <button type="submit">Save</button> <a href="/admin/introduction">Back</a>
    </form>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/introduction/handler', name: 'introduction', id: Admin.id(), base: '/admin/introduction', selects: { category_id: 'category' } });
    </script>
</asp:Content>
