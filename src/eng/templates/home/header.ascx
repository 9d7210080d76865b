<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.home.header" %>
<h1><a href="/">English</a></h1>
