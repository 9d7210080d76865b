<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.question.question_list" MasterPageFile="~/administrator/backend.Master" Title="Questions" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Questions</h2>
    <a href="/admin/english/question/add">Add question</a>
    <div id="list"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.list({ handler: '/admin/english/question/handler', name: 'question', base: '/admin/english/question',
            fields: ['title', 'format', 'answer', 'error', 'active'] });
    </script>
</asp:Content>
