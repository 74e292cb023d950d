<%@ Application Language="C#" Inherits="tsbUnfinishCauseT.Web.Global" %>
