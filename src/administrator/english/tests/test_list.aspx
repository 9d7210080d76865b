<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.tests.test_list" MasterPageFile="~/administrator/backend.Master" Title="Tests" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>My tests</h2>
    <a href="/admin/english/test/add">Add test</a> | <a href="/admin/english/test/part">Parts</a>
    <div id="list"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.list({ handler: '/admin/english/test/handler', name: 'test', base: '/admin/english/test',
            fields: ['title', 'code', 'time', 'isrequest', 'orderby', 'active'] });
    </script>
</asp:Content>
