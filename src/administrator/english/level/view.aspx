<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.level.view" MasterPageFile="~/administrator/backend.Master" Title="Member" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Member</h2>
    <a href="/admin/english/level">Levels and results</a>
    <table border="1">
        <tr><th>User name</th><td><asp:Literal ID="ltrUserName" runat="server" /></td></tr>
        <tr><th>E-mail</th><td><asp:Literal ID="ltrEmail" runat="server" /></td></tr>
        <tr><th>Full name</th><td><asp:Literal ID="ltrFullName" runat="server" /></td></tr>
        <tr><th>Address</th><td><asp:Literal ID="ltrAddress" runat="server" /></td></tr>
        <tr><th>Phone</th><td><asp:Literal ID="ltrPhone" runat="server" /></td></tr>
    </table>
</asp:Content>
