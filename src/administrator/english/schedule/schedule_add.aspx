<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.schedule.schedule_add" MasterPageFile="~/administrator/backend.Master" Title="Schedule" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Schedule</h2>
    <a href="/admin/english/schedule">Opening schedule</a>
    <form id="form">
        <p>Title <input type="text" name="title" /></p>
        <p>Contents <textarea name="contents"></textarea></p>
        <p>Start <input type="text" name="createdate" /> End <input type="text" name="endate" /> Order <input type="number" name="orderby" /></p>
        <p><label><input type="checkbox" name="active" /> Active</label></p>
        <button type="submit">Save</button>
    </form>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/english/schedule/handler', name: 'schedule', id: <%= Id %>, base: '/admin/english/schedule' });
    </script>
</asp:Content>
