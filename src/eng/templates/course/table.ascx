<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.course.table" %>
<h2>Topics</h2>
<asp:Repeater ID="rptTable" runat="server">
    <ItemTemplate>
        <div class="<%# Css(Container.ItemIndex) %>" data-id="<%# Eval("Id") %>"><i class="<%# Icon(Container.ItemIndex) %>"></i>
            <img src="<%# Eval("Images") %>" width="40" alt="" />
            <a href="<%# Eval("Url") %>"><%# Eval("Title") %></a> (<%# Eval("Level") %>)</div>
    </ItemTemplate>
</asp:Repeater>
