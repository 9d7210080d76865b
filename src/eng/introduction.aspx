<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.introduction" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <asp:Repeater ID="rptIntroduction" runat="server">
        <ItemTemplate>
            <div data-id="<%# Eval("introduction_id") %>">
                <h1><%# Eval("title") %></h1>
                <p><%# Eval("date") %></p>
                <div><%# Eval("contents") %></div></div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
