<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.lecturedetail" MasterPageFile="~/eng/site.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="content" runat="server">
    <p><asp:Literal ID="ltrCourse" runat="server" /> / <asp:Literal ID="ltrTable" runat="server" /> / Level: <asp:Literal ID="ltrLevel" runat="server" /></p>
    <h1><asp:Literal ID="ltrTitle" runat="server" /></h1>
    <asp:Literal ID="ltrMessage" runat="server" />
    <% if (!string.IsNullOrEmpty(files)) { %>
        <% if (mime == "mp3") { %>
        <audio controls src="<%= files %>"></audio>
        <% } else { %>
        <video controls width="640" src="<%= files %>" poster="<%= poster %>"></video>
        <% } %>
    <% } %>
    <asp:Repeater ID="rptLecture" runat="server">
        <ItemTemplate>
            <p>Views: <%# Eval("hit") %></p>
            <h2>English</h2>
            <div><%# Eval("english") %></div>
            <h2>Tiếng Việt</h2>
            <div><%# Eval("vietnam") %></div>
            <div><%# Eval("note") %></div>
        </ItemTemplate>
    </asp:Repeater>
    <% if (!memberOnly && lectureId > 0) { %>
    <% if (!string.IsNullOrEmpty(username)) { %>
    <p><button type="button" onclick="addFavorite()">Add to favourites</button> <span id="favorite"></span></p>
    <% } %>
    <h2>Questions</h2>
    <form id="questions"></form>
    <button type="button" onclick="mark('result_question', 'question_id', 'q')">Check questions</button>
    <h2>Exercises</h2>
    <form id="excercises"></form>
    <button type="button" onclick="mark('result_excercise', 'excercise_id', 'e')">Check exercises</button>
    <% } %>
    <h2>Related lectures</h2>
    <asp:Repeater ID="rptLectureRelate" runat="server">
        <ItemTemplate>
            <p>
                <a href="<%# Eval("url") %>"><img src="<%# Eval("images") %>" alt="" width="80" /> <%# Eval("title") %></a>
                (<%# Eval("level") %>, <%# Eval("type") %>, <%# Eval("hit") %> views) <%# Eval("atext") %>
            </p>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="script" runat="server">
    <% if (!memberOnly && lectureId > 0) { %>
    <script>
        var lectureId = <%= lectureId %>, items = { q: {}, e: {} };
        function post(url, data, done) {
            var x = new XMLHttpRequest();
            x.open('POST', url);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onload = function () { done(x.responseText); };
            x.send(data);
        }
        function show(box, prefix, key, list) {
            var html = '';
            for (var i = 0; i < list.length; i++) {
                var o = list[i];
                items[prefix][o[key]] = o;
                html += '<div id="' + prefix + o[key] + '">';
                if (o.description) html += '<p>' + o.description + '</p>';
                if (o.images) html += '<img src="' + o.images + '" alt="" />';
                if (o.mp3) html += '<audio controls src="' + o.mp3 + '"></audio>';
                if (o.files) html += '<audio controls src="' + o.files + '"></audio>';
                if (o.media) html += '<p><a href="' + o.media + '">Media</a></p>';
                html += o.question + '<p class="result"></p></div>';
            }
            document.getElementById(box).innerHTML = html;
        }
        function answer(box) {
            var input = box.querySelector('input:checked') || box.querySelector('input[type=text], select, textarea');
            return input ? input.value.trim().toLowerCase() : '';
        }
        function mark(param, key, prefix) {
            var list = [];
            for (var id in items[prefix]) {
                var o = {};
                o[key] = id;
                o.answer = answer(document.getElementById(prefix + id));
                list.push(o);
            }
            post('/eng/lecture/handler', param + '=' + encodeURIComponent(JSON.stringify(list)) + '&Id=' + lectureId, function (text) {
                var result = JSON.parse(text);
                for (var i = 0; i < result.length; i++) {
                    var r = result[i], item = items[prefix][r[key]];
                    document.getElementById(prefix + r[key]).querySelector('.result').innerHTML =
                        (r.result == 'True' ? 'Correct' : 'Wrong, the answer is ' + r.answer) + (item.explain ? '<br />' + item.explain : '');
                }
            });
        }
        function addFavorite() {
            post('/eng/profile/handler', 'add_favorites=1&user=' + encodeURIComponent('<%= HttpUtility.JavaScriptStringEncode(username) %>') + '&lecture_id=' + lectureId, function (text) {
                document.getElementById('favorite').innerHTML = text || 'Already in your favourites';
            });
        }
        post('/eng/lecture/handler', 'view_question=1&Id=' + lectureId, function (text) { show('questions', 'q', 'question_id', JSON.parse(text)); });
        post('/eng/lecture/handler', 'view_excercise=1&Id=' + lectureId, function (text) { show('excercises', 'e', 'excercise_id', JSON.parse(text)); });
    </script>
    <% } %>
</asp:Content>
