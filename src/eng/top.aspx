<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.top" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <asp:Repeater ID="rptTeach" runat="server">
        <ItemTemplate>
            <div id="teacher<%# Eval("id") %>"><img src="<%# Eval("avatar") %>" width="80" alt="" />
                <h3><%# Eval("fullname") %></h3>
                <p><%# Eval("technique") %> <%# Eval("forechief") %></p>
                <div><%# Eval("des") %></div></div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
