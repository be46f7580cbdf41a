<%-- Stand-in for the GET server: the data web service (see README.md). --%>
<%@ WebService Language="C#" Class="GETServer.DataService, GETServer" %>
