<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.teachers" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <h1>Đội ngũ giáo viên</h1>
    <asp:Repeater ID="rptTeach" runat="server">
        <ItemTemplate>
            <div data-id="<%# Eval("Id") %>"><img src="<%# Eval("Avatar") %>" width="80" alt="" />
                <h3><a href="<%# Eval("Url") %>"><%# Eval("Fullname") %></a></h3>
                <p><%# Eval("Technique") %></p>
                <p><%# Eval("Description") %></p></div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
