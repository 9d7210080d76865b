<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.course.test" %>
<h2>Tests</h2>
<asp:Repeater ID="rptTest" runat="server">
    <ItemTemplate>
        <div data-id="<%# Eval("Id") %>"><a href="<%# Eval("Url") %>"><%# Eval("Title") %></a>
            <%# true.Equals(Eval("isRequest")) ? "(login required)" : "" %> <%# Eval("date") %> <%# true.Equals(Eval("tested")) ? "(done)" : "" %>
            <p><%# Eval("description") %></p></div>
    </ItemTemplate>
</asp:Repeater>
