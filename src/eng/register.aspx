<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.register" MasterPageFile="~/eng/site.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="content" runat="server">
    <h1>Register</h1>
    <p><input id="username" type="text" placeholder="Username" /></p>
    <p><input id="password" type="password" placeholder="Password" /></p>
    <p><input id="email" type="email" placeholder="E-mail" /></p>
    <p><button type="button" onclick="register()">Register</button> <span id="message"></span></p>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="script" runat="server">
    <script>
        function register() {
            var user = {
                username: document.getElementById('username').value,
                password: document.getElementById('password').value,
                email: document.getElementById('email').value
            };
            var x = new XMLHttpRequest();
            x.open('POST', '/eng/register/handler');
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onload = function () {
                document.getElementById('message').innerHTML = x.responseText == 'Success'
                    ? 'Registered, you can now <a href="/dang-nhap">log in</a>' : 'The username or e-mail is already taken';
            };
            x.send('cmd=' + encodeURIComponent(JSON.stringify(user)));
        }
    </script>
</asp:Content>
