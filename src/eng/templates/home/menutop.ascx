<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.home.menutop" %>
<div id="menu"></div>
<script>
(function () {
    var menu = document.getElementById('menu');
    function line() { var p = document.createElement('p'); menu.appendChild(p); return p; }
    function link(p, url, title) {
        var a = document.createElement('a');
        a.href = url; a.textContent = title;
        p.appendChild(a); p.appendChild(document.createTextNode(' | '));
        return a;
    }
    function cats(list) {
        for (var i = 0; i < list.length; i++) {
            var p = line();
            link(p, list[i].catUrl, list[i].catTitle);
            for (var j = 0; j < list[i].catSub.length; j++) link(p, list[i].catSub[j].subUrl, list[i].catSub[j].subTitle);
        }
    }
    var x = new XMLHttpRequest();
    x.open('GET', '/eng/master/handler?master=1');
    x.onload = function () {
        var d = JSON.parse(x.responseText), p = line(), i;
        link(p, '/', 'Home');
        for (i = 0; i < d.course.length; i++) link(p, d.course[i].url, d.course[i].title);
        for (i = 0; i < d.offline.length; i++) link(p, d.offline[i].url, d.offline[i].title);
        link(p, d.contact.url, d.contact.title);
        cats(d.news);
        cats(d.introduction);
        p = line();
        if (d.username) {
            p.appendChild(document.createTextNode(d.username + ' (' + (d.email || '') + ') '));
            link(p, '/thanh-vien', 'Profile');
            link(p, '#', 'Logout').onclick = function () {
                var o = new XMLHttpRequest();
                o.open('GET', '/eng/master/handler?logout=1');
                o.onload = function () { location.reload(); };
                o.send();
                return false;
            };
        } else {
            link(p, '/dang-nhap', 'Login');
            link(p, '/dang-ky', 'Register');
        }
    };
    x.send();
})();
</script>
