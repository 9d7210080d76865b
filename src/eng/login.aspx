<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.login" MasterPageFile="~/eng/site.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="content" runat="server">
    <h1>Login</h1>
    <p><input id="username" type="text" placeholder="Username" /></p>
    <p><input id="password" type="password" placeholder="Password" /></p>
    <p><button type="button" onclick="login()">Login</button> <span id="loginMessage"></span></p>
    <h2>Forgotten password</h2>
    <p><input id="email" type="email" placeholder="E-mail" /> <button type="button" onclick="forget()">Send</button> <span id="forgetMessage"></span></p>
    <p><a href="/dang-ky">Register</a></p>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="script" runat="server">
    <script>
        function post(data, done) {
            var x = new XMLHttpRequest();
            x.open('POST', '/eng/master/handler');
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onload = function () { done(x.responseText); };
            x.send(data);
        }
        function value(id) { return encodeURIComponent(document.getElementById(id).value); }
        function login() {
            post('login=1&username=' + value('username') + '&password=' + value('password'), function (text) {
                if (text == 'Success') location.href = '/';
                else document.getElementById('loginMessage').innerHTML = 'Wrong username or password';
            });
        }
        function forget() {
            post('forgetpassword=1&email=' + value('email'), function (text) {
                document.getElementById('forgetMessage').innerHTML = text == 'Success' ? 'Your password has been sent to your e-mail' : 'E-mail not found';
            });
        }
    </script>
</asp:Content>
