<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.schedule.schedule_list" MasterPageFile="~/administrator/backend.Master" Title="Opening schedule" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Opening schedule</h2>
    <a href="/admin/english/schedule/add">Add schedule</a>
    <div id="list"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.list({ handler: '/admin/english/schedule/handler', name: 'schedule', base: '/admin/english/schedule',
            fields: ['title', 'createdate', 'endate', 'orderby', 'active'] });
    </script>
</asp:Content>
