/*
 * Turns exceptions into readable text, using a translator dictionary held in static state shared
 * by every caller. Without a translator, or when the root exception is not a WebException, the
 * text lists the type and declaring type of the failing method for the exception and each inner
 * exception. With a translator set, web failures go to FormatWebException. _T looks up keys that
 * start with "m_" in the same translator.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Net;

namespace Com.Sydevan.Utilities
{
    public static class ErrorMessageHelper
    {
        /// <summary>
        /// Replaces any earlier translator for all callers. Passing null brings back the plain
        /// dump.
        /// </summary>
        public static void InitTranslator(Dictionary<string, string> translator)
        {
            ErrorMessageHelper.translator = translator;
        }

        /// <summary>
        /// If a translator is defined this function formats the ex exception
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string ReturnErrorMessage(Exception ex)
        {
            // without a translator we just dump the exception
            if (translator == null)
                return DefaultExceptionDump(ex);

            // try to find a root exception
            Exception root = Util.GetRootException(ex, false);

            // check for web exceptions
            if (root is WebException)
                return FormatWebException(ex, root as WebException);

            // default exit point
            return DefaultExceptionDump(ex);
        }

        static string FormatWebException(Exception ex, WebException root)
        {
            return (string.Empty);
        }

        public static string DefaultExceptionDump(Exception ex)
        {
            StringBuilder msg = new StringBuilder("Exception happened!\n");

            msg.AppendFormat("Type = {0}\n", ex.GetType().FullName);
            // Location comes from TargetSite, so each exception in the chain is expected to have
            // been thrown.
            msg.AppendFormat("Location = {0}\n", ex.TargetSite.DeclaringType.FullName);

            // Walks from the outer exception down to the innermost, one Type and Location pair for
            // each.
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                msg.Append("Inner exception\n");
                msg.AppendFormat("Type = {0}\n", inner.GetType().FullName);
                msg.AppendFormat("Location = {0}\n", inner.TargetSite.DeclaringType.FullName);
            }
            // Every appended line ends in "\n", so the final one is always there to drop.
            msg.Remove(msg.Length - 1, 1); // remove extra line termination

            return (msg.ToString());
        }

        static private string _T(string s)
        {
            if (translator == null)
                return (s);

            // Only keys starting with "m_" are translated; other strings come back unchanged.
            if (s.StartsWith("m_") == false) return (s);
            
            if (translator.ContainsKey(s) == false)
            {
                // A missing key such as "m_timeout" becomes "NF_timeout".
                string res = "NF_" + s.Substring(2);

                return (res);
            }
            return (translator[s]);
        }

        static Dictionary<string, string> translator;
    }
}
