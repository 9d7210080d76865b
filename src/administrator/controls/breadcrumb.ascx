<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.controls.breadcrumb" %>
<div><a href="/admin">Admin</a></div>
