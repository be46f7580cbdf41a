using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Services.Description;
using System.Xml.Schema;

namespace Com.Sydevan.GET.MessagingLayer.WSDL
{
    /// <summary>
    /// Reads the service description (WSDL) that a web service publishes, and tells which
    /// operations and types the service offers. The messaging layer leaves out the features whose
    /// functions the server does not list.
    /// </summary>
    public class Discovery
    {
        private readonly HashSet<string> names = new HashSet<string>(StringComparer.Ordinal);

        /// <summary>
        /// Fetches the description of the service at <paramref name="url"/> (an http or https
        /// service address gets the <c>?WSDL</c> query; any other address is read as it is).
        /// </summary>
        public Discovery(string url, IWebProxy proxy, string userAgent)
        {
            Uri uri = new Uri(url);
            if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                uri = new UriBuilder(uri) { Query = "WSDL" }.Uri;

            WebRequest request = WebRequest.Create(uri);
            HttpWebRequest http = request as HttpWebRequest;
            if (http != null)
            {
                http.Proxy = proxy;
                http.UserAgent = userAgent;
            }

            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                ServiceDescription description = ServiceDescription.Read(stream);

                foreach (PortType portType in description.PortTypes)
                    foreach (Operation operation in portType.Operations)
                        names.Add(operation.Name);

                foreach (XmlSchema schema in description.Types.Schemas)
                    foreach (XmlSchemaObject item in schema.Items)
                    {
                        if (item is XmlSchemaElement)
                            names.Add(((XmlSchemaElement)item).Name);
                        else if (item is XmlSchemaType)
                            names.Add(((XmlSchemaType)item).Name);
                    }
            }
        }

        /// <summary>
        /// True when the service lists an operation, or a schema element or type, of this name
        /// (case-sensitive).
        /// </summary>
        public bool FunctionOrTypeExists(string name)
        {
            return name != null && names.Contains(name);
        }
    }
}
