<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.english.practices.practice_list" MasterPageFile="~/administrator/backend.Master" Title="Courses and practices" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_backend" runat="server">
    <h2>Courses</h2>
    <div id="courses"></div>
    <div id="course_view"></div>
    <form id="course_form">
        <p>Title <input type="text" name="title" /> Images <input type="text" name="images" /> Order <input type="number" name="orderby" /></p>
        <p>Description <textarea name="description"></textarea></p>
        <p><label><input type="checkbox" name="ismenu" /> Menu</label> <label><input type="checkbox" name="ishome" /> Home</label>
            <label><input type="checkbox" name="active" /> Active</label></p>
        <button type="submit">Save course</button> <a href="/admin/english/practice">New course</a>
    </form>
    <h2>Practices</h2>
    <a href="/admin/english/practice/add">Add practice</a>
    <div id="list"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var h = '/admin/english/course/handler', b = '/admin/english/practice';
        Admin.list({ handler: h, name: 'practice', base: b, fields: ['title', 'course', 'description'], lock: false });
        Admin.list({ handler: h, name: 'course', el: 'courses', base: b + '#course', fields: ['title', 'orderby', 'ismenu', 'ishome', 'active'] });
        function course() {
            var m = location.hash.match(/(view|edit)\/(\d+)/), id = m ? +m[2] : 0;
            document.getElementById('course_view').innerHTML = '';
            if (m && m[1] == 'view') Admin.view({ handler: h, name: 'course', id: id, el: 'course_view', base: b + '#course' });
            Admin.form({ handler: h, name: 'course', id: id, form: 'course_form', base: b });
        }
        window.onhashchange = course;
        course();
    </script>
</asp:Content>
