<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.level.list" MasterPageFile="~/administrator/backend.Master" Title="Levels" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Levels and results</h2>
    <form id="search" onsubmit="results.load({ search: 1, keyword: this.elements.keyword.value }); return false;">
        <input type="text" name="keyword" /> <button type="submit">Search</button>
        <select onchange="results.load({ select: this.value })">
            <option value="All">All</option><option>Beginning</option><option>Intermediate</option><option>Advanced</option>
            <option>Working</option><option>Proficiency</option><option>Professional</option>
        </select>
    </form>
    <form onsubmit="location.href = '/admin/english/level/view/' + encodeURIComponent(this.elements.username.value); return false;">
        Member <input type="text" name="username" /> <button type="submit">Details</button>
    </form>
    <div id="list"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var results = Admin.list({ handler: '/admin/english/level/handler', params: { list: 1 }, key: 'id', actions: false,
            fields: ['username', 'test_id', 'point', 'level', 'date'] });
    </script>
</asp:Content>
