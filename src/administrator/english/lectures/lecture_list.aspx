<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.lectures.lecture_list" MasterPageFile="~/administrator/backend.Master" Title="Lectures" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Lectures</h2>
    <a href="/admin/english/lecture/add">Add lecture</a> | <a href="/admin/english/table">Topics</a>
    <form id="search" onsubmit="lectures.load({ search_lecture: 1, keyword: this.elements.keyword.value }); return false;">
        <input type="text" name="keyword" /> <button type="submit">Search</button>
    </form>
    <div id="list"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var lectures = Admin.list({ handler: '/admin/english/lecture/handler', name: 'lecture', base: '/admin/english/lecture',
            fields: ['title', 'table_name', 'format', 'countquestion', 'file_type', 'createdate', 'hit', 'active'], html: ['table_name'] });
    </script>
</asp:Content>
