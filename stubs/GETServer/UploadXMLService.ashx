<%-- Stand-in for the GET server: the download of an uploaded file, /UploadXMLService.svc/GetUploadXMLFile (see README.md). --%>
<%@ WebHandler Language="C#" Class="GETServer.UploadFile, GETServer" %>
