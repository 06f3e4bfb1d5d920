<%@ Application Inherits="UI.Global" Language="C#" %>
