/*
 * Reads the whole body of an HttpWebResponse into a string and reports success with a bool instead
 * of throwing.
 */
using System;
using System.IO;
using System.Net;

namespace Com.Sydevan.Utilities.ECAS
{
    public static class EcasHelper
    {
        public static bool TryGetHttpWebResponseString(HttpWebResponse response, out string respContent, out Exception exception, bool closeResponse = true)
        {
            try
            {
                using (StreamReader responseReader = new StreamReader(response.GetResponseStream()))
                {
                    respContent = responseReader.ReadToEnd();
                }
                // The response is closed only after a successful read; when reading throws, it is
                // left open.
                if (closeResponse) response.Close();
            }
            catch (Exception ex)
            {
                exception = ex;
                respContent = null;
                return false;
            }
            // An empty body counts as failure with a null exception, so callers can tell an empty
            // reply from an error.
            if (String.IsNullOrEmpty(respContent))
            {
                exception = null;
                respContent = null;
                return false;
            }
            exception = null;
            return true;
        }
    }
}
