<%@ Page Language="C#" MasterPageFile="~/eng/site.Master" %>
<%@ Register Src="~/eng/templates/course/breadcrumb.ascx" TagPrefix="uc" TagName="breadcrumb" %>
<%@ Register Src="~/eng/templates/course/table.ascx" TagPrefix="uc" TagName="table" %>
<%@ Register Src="~/eng/templates/course/practise.ascx" TagPrefix="uc" TagName="practise" %>
<%@ Register Src="~/eng/templates/course/test.ascx" TagPrefix="uc" TagName="test" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <uc:breadcrumb ID="breadcrumb" runat="server" />
    <uc:table ID="table" runat="server" />
    <uc:practise ID="practise" runat="server" />
    <uc:test ID="test" runat="server" />
</asp:Content>
