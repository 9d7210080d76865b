<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.home.carousel" %>
<div id="carousel"><h2>Learn English online</h2></div>
