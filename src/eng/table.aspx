<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.table" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <p><a href="/">Home</a> &gt; <asp:Literal ID="ltrCourse" runat="server" /> &gt; <asp:Literal ID="ltrActive" runat="server" /></p>
    <h1><asp:Literal ID="ltrTitle" runat="server" /></h1>
    <asp:Repeater ID="rptTable" runat="server">
        <ItemTemplate>
            <div data-id="<%# Eval("Id") %>"><img src="<%# Eval("Images") %>" width="40" alt="" />
                <h3><%# Eval("Title") %></h3>
                <ul>
                <asp:Repeater runat="server" DataSource='<%# Eval("lectures") %>'>
                    <ItemTemplate>
                        <li data-table="<%# Eval("Id") %>"><img src="<%# Eval("Images") %>" width="40" alt="" />
                            <a href="<%# Eval("Url") %>"><%# Eval("Title") %></a> (<%# Eval("Level") %>, <%# Eval("status") %>)</li>
                    </ItemTemplate>
                </asp:Repeater>
                </ul></div>
        </ItemTemplate>
    </asp:Repeater>
    <ul>
    <asp:Repeater ID="rptLectureNoTable" runat="server">
        <ItemTemplate>
            <li data-table="<%# Eval("Id") %>"><img src="<%# Eval("Images") %>" width="40" alt="" />
                <a href="<%# Eval("Url") %>"><%# Eval("Title") %></a> (<%# Eval("Level") %>, <%# Eval("status") %>)</li>
        </ItemTemplate>
    </asp:Repeater>
    </ul>
</asp:Content>
