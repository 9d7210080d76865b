<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.schedule" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <h1>Lịch khai giảng</h1>
    <asp:Repeater ID="rptSchedule" runat="server">
        <ItemTemplate>
            <div data-id="<%# Eval("id") %>">
                <h3><%# Eval("title") %></h3>
                <p><%# Eval("createdate") %> - <%# Eval("enddate") %></p>
                <div><%# Eval("contents") %></div></div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
