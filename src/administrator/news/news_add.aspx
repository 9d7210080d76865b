<%@ Page Language="C#" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <form id="form">
        <label>category_id <select name="category_id"><option value=""></option></select></label><br />
        category_array <span id="category_array"></span><br />
        tag_array <span id="tag_array"></span><br />
        <label>title <input name="title" /></label><br />
        <label>description <textarea name="description"></textarea></label><br />
        <label>contents <textarea name="contents"></textarea></label><br />
        <label>author <input name="author" /></label><br />
        <label>images <input name="images" /></label><br />
        <label>files <input name="files" /></label><br />
        <label>metakeyword <input name="metakeyword" /></label><br />
        <label>metadescription <input name="metadescription" /></label><br />
        <label>createdate <input name="createdate" /></label><br />
        <label>publishdate <input name="publishdate" /></label><br />
        <label>options <input name="options" /></label><br />
        <label>orderby <input type="number" name="orderby" /></label><br />
        <label><input type="checkbox" name="ishot" /> ishot</label><br />
        <label><input type="checkbox" name="isspecial" /> isspecial</label><br />
        <label><input type="checkbox" name="ishome" /> ishome</label><br />
        <label><input type="checkbox" name="active" /> active</label><br />
        <button type="submit">Save</button> <a href="/admin/news">Back</a>
    </form>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/news/handler', name: 'news', id: Admin.id(), base: '/admin/news', selects: { category_id: 'category' }, checks: { category_array: 'category_checkbox', tag_array: 'tag_checkbox' } });
    </script>
</asp:Content>
