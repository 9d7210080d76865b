<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.course.breadcrumb" %>
<p><a href="/">Home</a> &gt; <asp:Literal ID="ltrUrl" runat="server" /></p>
<h1><asp:Literal ID="ltrTitle" runat="server" /></h1>
