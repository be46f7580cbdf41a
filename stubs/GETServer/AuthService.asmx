<%-- Stand-in for the GET server: the auth web service (see README.md). --%>
<%@ WebService Language="C#" Class="GETServer.AuthService, GETServer" %>
