<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.popupQuestion" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Question <%= questionId %></title>
</head>
<body>
    <p><%= description %></p>
    <% if (!string.IsNullOrEmpty(images)) { %><img src="<%= images %>" alt="" /><% } %>
    <% if (!string.IsNullOrEmpty(file)) { %><audio controls><source src="<%= file %>" type="audio/<%= mime %>" /></audio><% } %>
    <div><%= question %></div>
</body>
</html>
