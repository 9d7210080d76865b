<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.newsdetail" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <p><asp:Literal ID="ltrCategory" runat="server" /></p>
    <asp:Repeater ID="rptNews" runat="server">
        <ItemTemplate>
            <div data-id="<%# DataBinder.Eval(Container, "DataItem.news_id") %>" data-category="<%# DataBinder.Eval(Container, "DataItem.cId") %>">
                <h1><a href="<%# DataBinder.Eval(Container, "DataItem.url") %>"><%# DataBinder.Eval(Container, "DataItem.title") %></a></h1>
                <p><%# DataBinder.Eval(Container, "DataItem.cTitle") %> <%# DataBinder.Eval(Container, "DataItem.createdate") %></p>
                <img src="<%# DataBinder.Eval(Container, "DataItem.images") %>" alt="" />
                <div><%# DataBinder.Eval(Container, "DataItem.contents") %></div></div>
        </ItemTemplate>
    </asp:Repeater>
    <h3>Related news</h3>
    <ul>
    <asp:Repeater ID="rptRelate" runat="server">
        <ItemTemplate>
            <li data-id="<%# Eval("id") %>"><img src="<%# Eval("images") %>" width="40" alt="" />
                <a href="<%# Eval("url") %>"><%# Eval("title") %></a> <%# Eval("btext") %></li>
        </ItemTemplate>
    </asp:Repeater>
    </ul>
</asp:Content>
