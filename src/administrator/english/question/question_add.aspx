<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.question.question_add" MasterPageFile="~/administrator/backend.Master" Title="Question" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Question</h2>
    <a href="/admin/english/question">Questions</a>
    <form id="form">
        <p>Title <input type="text" name="title" /> Format <select name="format"><option value=""></option></select></p>
        <p>Question <textarea name="question"></textarea> Answer <input type="text" name="answer" /></p>
        <p>Question 2 <textarea name="question2"></textarea> Answer 2 <input type="text" name="answer2" /></p>
        <p>Question 3 <textarea name="question3"></textarea> Answer 3 <input type="text" name="answer3" /></p>
        <p>Question 4 <textarea name="question4"></textarea> Answer 4 <input type="text" name="answer4" /></p>
        <p>Question 5 <textarea name="question5"></textarea> Answer 5 <input type="text" name="answer5" /></p>
        <p>Description <textarea name="description"></textarea></p>
        <p>Explanation <textarea name="explain"></textarea></p>
        <p>Images <input type="text" name="images" /> Files <input type="text" name="files" /> Media <input type="text" name="media" /></p>
        <p>Options <input type="text" name="options" /></p>
        <p><label><input type="checkbox" name="error" /> Error</label> <label><input type="checkbox" name="active" /> Active</label></p>
        <button type="submit">Save</button>
    </form>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.form({ handler: '/admin/english/question/handler', name: 'question', id: <%= Id %>, base: '/admin/english/question',
            selects: { format: 'format' } });
    </script>
</asp:Content>
