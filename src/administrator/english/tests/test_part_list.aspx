<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.tests.test_part_list" MasterPageFile="~/administrator/backend.Master" Title="Test parts" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Test parts</h2>
    <a href="/admin/english/test/part/add">Add part</a> | <a href="/admin/english/test">My tests</a>
    <form id="search" onsubmit="parts.load({ search_part: 1, keyword: this.elements.keyword.value }); return false;">
        <input type="text" name="keyword" /> <button type="submit">Search</button>
    </form>
    <div id="list"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var parts = Admin.list({ handler: '/admin/english/test/handler', name: 'part', base: '/admin/english/test/part',
            fields: ['title', 'test', 'format', 'question_id', 'orderby', 'ishome', 'active'] });
    </script>
</asp:Content>
