<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.profile" MasterPageFile="~/eng/site.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="content" runat="server">
    <h1>Member <%: user %></h1>
    <p id="account"></p>
    <h2>Profile</h2>
    <p><input id="fullname" type="text" placeholder="Full name" /></p>
    <p><input id="phone" type="text" placeholder="Phone" /></p>
    <p><input id="address" type="text" placeholder="Address" /></p>
    <p><input id="favorites" type="text" placeholder="Favourites" /></p>
    <p><input id="avatar" type="text" placeholder="Avatar URL" /></p>
    <p><input id="website" type="text" placeholder="Website" /></p>
    <p><button type="button" onclick="changeProfile()">Save profile</button> <span id="profileMessage"></span></p>
    <h2>Change password</h2>
    <p><input id="password" type="password" placeholder="New password" /> <button type="button" onclick="changePass()">Change</button> <span id="passMessage"></span></p>
    <h2>Activate a code</h2>
    <p><input id="code" type="text" placeholder="Code" /> <button type="button" onclick="activate()">Activate</button> <span id="codeMessage"></span></p>
    <h2>Favourite lectures</h2>
    <div id="lectureFavorites"></div>
    <h2>Test results</h2>
    <div id="listTest"></div>
    <h2>My practice tests</h2>
    <p><button type="button" onclick="createTest()">Make a practice test</button></p>
    <div id="showTest"></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="script" runat="server">
    <script>
        var user = encodeURIComponent('<%= HttpUtility.JavaScriptStringEncode(user) %>'), profile = {}, fields = ['fullname', 'phone', 'address', 'favorites', 'avatar', 'website'];
        function post(data, done) {
            var x = new XMLHttpRequest();
            x.open('POST', '/eng/profile/handler');
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onload = function () { done(x.responseText); };
            x.send(data);
        }
        function $(id) { return document.getElementById(id); }
        function list(box, param, show) {
            post(param + '=1&user=' + user, function (text) {
                var items = JSON.parse(text), html = '';
                for (var i = 0; i < items.length; i++) html += '<p>' + show(items[i]) + '</p>';
                $(box).innerHTML = html;
            });
        }
        function viewProfile() {
            post('view_profile=1&user=' + user, function (text) {
                profile = JSON.parse(text);
                $('account').innerHTML = 'E-mail: ' + profile.email + ', member since ' + profile.createdate + ', code: ' + (profile.code || '');
                for (var i = 0; i < fields.length; i++) $(fields[i]).value = profile[fields[i]] || '';
            });
        }
        function changeProfile() {
            var data = { profile_id: profile.profile_id || 0, user_id: profile.user_id };
            for (var i = 0; i < fields.length; i++) data[fields[i]] = $(fields[i]).value;
            post('change_profile=' + encodeURIComponent(JSON.stringify(data)), function (text) { $('profileMessage').innerHTML = text; viewProfile(); });
        }
        function changePass() {
            post('change_pass=1&user=' + user + '&password=' + encodeURIComponent($('password').value), function (text) { $('passMessage').innerHTML = text; });
        }
        function activate() {
            post('active=1&user_id=' + profile.user_id + '&code=' + encodeURIComponent($('code').value), function (text) { $('codeMessage').innerHTML = text; viewProfile(); });
        }
        function showTest() {
            list('showTest', 'show_test', function (o) { return '<a href="' + o.url + '">' + o.title + '</a> ' + o.date; });
        }
        function createTest() {
            post('create_test=1&user=' + user, function () { showTest(); });
        }
        viewProfile();
        list('lectureFavorites', 'lecture_favorites', function (o) { return '<a href="' + o.url_lecture + '">' + o.title + '</a> ' + o.date; });
        list('listTest', 'list_test', function (o) { return '<a href="' + o.url_test + '">' + o.title + '</a> ' + o.point + ' points, ' + o.level + ', ' + o.date; });
        showTest();
    </script>
</asp:Content>
