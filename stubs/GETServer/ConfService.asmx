<%-- Stand-in for the GET server: the conf web service (see README.md). --%>
<%@ WebService Language="C#" Class="GETServer.ConfService, GETServer" %>
