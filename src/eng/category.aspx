<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.category" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <h1><asp:Literal ID="ltrTitle" runat="server" /></h1>
    <asp:Repeater ID="rptListNews" runat="server">
        <ItemTemplate>
            <div data-id="<%# Eval("Id") %>"><img src="<%# Eval("Image") %>" width="80" alt="" />
                <h3><a href="<%# Eval("NewDetailUrl") %>"><%# Eval("Title") %></a></h3>
                <p><%# Eval("CreateDate") %></p>
                <p><%# Eval("Description") %></p></div>
        </ItemTemplate>
    </asp:Repeater>
    <asp:Repeater ID="rptAdvertisement" runat="server">
        <ItemTemplate>
            <a href="<%# Eval("Url") %>"><img src="<%# Eval("Image") %>" width="<%# Eval("Width") %>" height="<%# Eval("Height") %>" alt="" /></a>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
