<%@ Application Inherits="RalteRex.MvcApplication" Language="C#" %>
