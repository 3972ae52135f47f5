<%@ Application Inherits="apiSmartLanvetia.WebApiApplication" Language="C#" %>
