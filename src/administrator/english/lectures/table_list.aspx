<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.lectures.table_list" MasterPageFile="~/administrator/backend.Master" Title="Topics" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Topics</h2>
    <a href="/admin/english/table/add">Add topic</a> | <a href="/admin/english/lecture">Lectures</a>
    <form id="search" onsubmit="tables.load({ search_table: 1, keyword: this.elements.keyword.value }); return false;">
        <input type="text" name="keyword" /> <button type="submit">Search</button>
    </form>
    <div id="list"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var tables = Admin.list({ handler: '/admin/english/lecture/handler', name: 'table', base: '/admin/english/table',
            fields: ['title', 'course', 'level', 'countlecture', 'orderby', 'active'], html: ['title'] });
    </script>
</asp:Content>
