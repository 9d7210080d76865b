<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.schedule.schedule_view" MasterPageFile="~/administrator/backend.Master" Title="Schedule" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Schedule</h2>
    <a href="/admin/english/schedule">Opening schedule</a>
    <div id="view"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/english/schedule/handler', name: 'schedule', id: Admin.id(), base: '/admin/english/schedule' });
    </script>
</asp:Content>
