/*
 * Lets an object render itself for HTML printing, either as an element built for a given
 * HtmlPrintDocument or as a whole WinForms HtmlDocument.
 */
using System.Windows.Forms;
using System.Xml;
using Com.Sydevan.GET.ClientApp.Printing;

namespace Com.Sydevan.GET.ClientApp.Html
{
    public interface IHtmlPrintable
    {
        XmlElement GetHtmlRepresentation(HtmlPrintDocument document);
        HtmlDocument GetHtmlDocument();
    }
}
