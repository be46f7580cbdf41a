using System.Xml;

namespace Com.Sydevan.GET.ClientApp.Html
{
    /// <summary>
    /// A placeholder node of a template and the node that takes its place. The swap is made later,
    /// by Replace, so that a node list being walked is not changed under the walker.
    /// </summary>
    internal sealed class HtmlNodeReplacer
    {
        private readonly XmlNode placeholder;
        private readonly XmlNode replacement;

        public HtmlNodeReplacer(XmlNode placeholder, XmlNode replacement)
        {
            this.placeholder = placeholder;
            this.replacement = replacement;
        }

        /// <summary>
        /// Puts the replacement where the placeholder stands; a replacement made in another
        /// document is imported first. A placeholder already taken out is left alone.
        /// </summary>
        public void Replace()
        {
            XmlNode parent = placeholder.ParentNode;
            if (parent == null)
                return;
            XmlNode node = replacement;
            if (node.OwnerDocument != placeholder.OwnerDocument)
                node = placeholder.OwnerDocument.ImportNode(node, true);
            parent.ReplaceChild(node, placeholder);
        }
    }
}
