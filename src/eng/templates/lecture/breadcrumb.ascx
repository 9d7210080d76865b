<%@ Control Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.templates.lecture.breadcrumb" %>
