<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.home.main" %>
<h2>Courses</h2>
<asp:Repeater ID="rptCourse" runat="server">
    <ItemTemplate>
        <div data-id="<%# Eval("CourseID") %>"><img src="<%# Eval("Images") %>" width="80" alt="" />
            <h3><a href="<%# Eval("Url") %>"><%# Eval("Title") %></a></h3>
            <p><%# Eval("Description") %></p></div>
    </ItemTemplate>
</asp:Repeater>
<h2>Hot news</h2>
<asp:Repeater ID="rptHot" runat="server">
    <ItemTemplate>
        <div data-id="<%# Eval("newsID") %>"><img src="<%# Eval("images") %>" width="200" alt="" />
            <h3><a href="<%# Eval("detailUrl") %>"><%# Eval("title") %></a></h3>
            <p><a href="<%# Eval("Url") %>"><%# Eval("Category") %></a> <%# Eval("PublishDate") %></p>
            <p><%# Eval("description") %></p></div>
    </ItemTemplate>
</asp:Repeater>
<p>
<asp:Repeater ID="rptCate" runat="server">
    <ItemTemplate><a href="#cate<%# Eval("CategoryId") %>"><%# Eval("Title") %></a><%# Eval("Alias") %> </ItemTemplate>
</asp:Repeater>
</p>
<asp:Repeater ID="rptCateNews" runat="server">
    <ItemTemplate>
        <h2 id="cate<%# Eval("CategoryId") %>"><%# Eval("Title") %></h2>
        <ul>
        <asp:Repeater runat="server" DataSource='<%# Eval("News") %>'>
            <ItemTemplate>
                <li data-id="<%# Eval("Id") %>"><img src="<%# Eval("Images") %>" width="40" alt="" />
                    <a href="<%# Eval("Url") %>"><%# Eval("Title") %></a> <%# Eval("Date") %>
                    <p><%# Eval("Description") %></p></li>
            </ItemTemplate>
        </asp:Repeater>
        </ul>
    </ItemTemplate>
</asp:Repeater>
