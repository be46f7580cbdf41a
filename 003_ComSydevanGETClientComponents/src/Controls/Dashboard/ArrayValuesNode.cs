/*
 * Holds an XML node with its values as strings and a type code, and prints them as "[type] =
 * \"v1;v2\"".
 */
using System.Linq;
using System.Xml;

namespace Com.Sydevan.GET.ClientComponents.Controls.Dashboard
{
    public class ArrayValuesNode
    {
        public XmlNode Node { get; set; }
        public string[] NodeValues { get; set; }
        public string NodeType { get; set; }

        public override string ToString()
        {
            return string.Format("[{0}] = \"{1}\"", NodeType, string.Join(";", NodeValues));
        }
    }
}
