<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.course.practise" %>
<h2>Practice</h2>
<asp:Repeater ID="rptPractise" runat="server">
    <ItemTemplate>
        <div class="<%# Css(Container.ItemIndex) %>" data-id="<%# Eval("Id") %>"><i class="<%# Icon(Container.ItemIndex) %>"></i>
            <a href="<%# Eval("Url") %>"><%# Eval("Title") %></a>
            <p><%# Eval("description") %></p></div>
    </ItemTemplate>
</asp:Repeater>
