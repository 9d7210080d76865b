<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.home.footer" %>
<hr />
<h3>New lectures</h3>
<ul>
<asp:Repeater ID="rptLecture" runat="server">
    <ItemTemplate>
        <li data-id="<%# Eval("LectureID") %>"><img src="<%# Eval("Images") %>" width="40" alt="" />
            <a href="<%# Eval("url") %>"><%# Eval("Title") %></a>
            (<%# Eval("Type") %>, <%# Eval("Hit") %> views, <%# Eval("Createdate") %>)</li>
    </ItemTemplate>
</asp:Repeater>
</ul>
<div><asp:Literal ID="ltrInfoCompany" runat="server" /></div>
