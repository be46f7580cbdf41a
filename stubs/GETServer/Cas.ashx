<%-- Stand-in for the GET server: the ECAS sign-in pages (see README.md). --%>
<%@ WebHandler Language="C#" Class="GETServer.Cas, GETServer" %>
