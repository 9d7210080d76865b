<%@ Page Language="C#" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <div id="list"></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.list({ handler: '/admin/index/handler', name: 'index', fields: ['title', 'count'], html: ['title'], actions: false });
    </script>
</asp:Content>
