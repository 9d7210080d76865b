<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Admin login</title>
</head>
<body>
    <form id="form">
        <input name="username" placeholder="Username" />
        <input name="password" type="password" placeholder="Password" />
        <button type="submit">Login</button>
        <a href="/admin/forgetpassword">Forgot password?</a>
        <div id="msg"></div>
    </form>
    <script src="/administrator/js/admin.js"></script>
    <script>
        document.getElementById('form').onsubmit = function () {
            Admin.post('/admin/login/handler', { login: 1, username: this.username.value, password: this.password.value }, function (t) {
                if (t == 'Success') location.href = '/admin'; else document.getElementById('msg').textContent = t;
            });
            return false;
        };
    </script>
</body>
</html>
