<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.tabletime.tabletime_list" MasterPageFile="~/administrator/backend.Master" Title="Timetable" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Timetable</h2>
</asp:Content>
