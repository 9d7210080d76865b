<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.practise" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <h1><asp:Literal ID="ltrTitle" runat="server" /></h1>
    <div><asp:Literal ID="ltrDescription" runat="server" /></div>
</asp:Content>
