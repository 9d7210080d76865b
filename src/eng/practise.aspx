<%@ Page Language="C#" MasterPageFile="~/eng/site.Master" %>
<%@ Import Namespace="VQData" %>
<%@ Import Namespace="VQModel" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
<%
    int id;
    int.TryParse(Convert.ToString(RouteData.Values["practiseId"]), out id);
    var ui = new UILayer<EnglishModelDataContext>();
    var p = ui.Get<eng_practice>(o => o.practice_id == id);
    ui.Dispose();
    if (p != null) { %>
    <h1><%= p.title %></h1>
    <div><%= p.description %></div>
<% } %>
</asp:Content>
