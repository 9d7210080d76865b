<%@ Application Inherits="BRARALOR.Global" Language="C#" %>
