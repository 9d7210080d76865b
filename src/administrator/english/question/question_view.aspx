<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.question.question_view" MasterPageFile="~/administrator/backend.Master" Title="Question" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Question</h2>
    <a href="/admin/english/question">Questions</a>
    <div id="view"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.view({ handler: '/admin/english/question/handler', name: 'question', id: Admin.id(), base: '/admin/english/question' });
    </script>
</asp:Content>
