using System;
using System.Windows.Forms;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    /// <summary>
    /// What the About dialogs show of the server: one row per web service, with the version it
    /// reports or the reason it gives none.
    /// </summary>
    internal static class AboutDialog
    {
        /// <summary>
        /// Asks the web service its version, for a row of the About dialog's component list.
        /// </summary>
        public static ListViewItem TestWebService(Messaging.WebServiceEnum service)
        {
            ListViewItem item = new ListViewItem(TranslationDictionary.TranslateKey("m_webservice_" + service));
            item.ImageKey = ":webservice";
            string version;
            try
            {
                Version v = Messaging.GetVersion(service);
                version = v == null ? TranslationDictionary.TranslateKey("m_Unknown") : v.ToString();
            }
            catch (Exception ex)
            {
                version = ex.Message;
            }
            item.SubItems.Add(version);
            return item;
        }
    }
}
