<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.home.color_switcher" %>
<style>.dark { background: #222; color: #eee; } .dark a { color: #9cf; }</style>
<p><a href="#" onclick="document.body.className = ''; return false;">Light</a> |
<a href="#" onclick="document.body.className = 'dark'; return false;">Dark</a></p>
