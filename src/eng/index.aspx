<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.index" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <asp:PlaceHolder ID="pCarousel" runat="server" />
    <asp:PlaceHolder ID="pMain" runat="server" />
</asp:Content>
