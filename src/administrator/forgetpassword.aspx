<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.forgetpassword" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Forgot password</title>
</head>
<body>
    <form id="form">
        <input name="email" type="email" placeholder="E-mail" />
        <button type="submit">Send password</button>
        <a href="/admin/login">Login</a>
        <div id="msg"></div>
    </form>
    <script src="/administrator/js/admin.js"></script>
    <script>
        document.getElementById('form').onsubmit = function () {
            Admin.post('/eng/master/handler', { forgetpassword: 1, email: this.email.value }, function (t) {
                document.getElementById('msg').textContent = t;
            });
            return false;
        };
    </script>
</body>
</html>
