<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.teacher.teacher_list" MasterPageFile="~/administrator/backend.Master" Title="Teachers" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Teachers</h2>
    <a href="/admin/english/teacher/add">Add teacher</a>
    <div id="list"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        Admin.list({ handler: '/admin/english/teacher/handler', name: 'teacher', key: 'id', base: '/admin/english/teacher',
            fields: ['fullname', 'technique', 'orderby', 'active'] });
    </script>
</asp:Content>
