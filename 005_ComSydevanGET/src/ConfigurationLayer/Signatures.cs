/*
 * Holds a shared in-memory XML document of md5 entries, each keyed by its "key" attribute,
 * together with the path it was loaded from. Init must run first, because lookups read that
 * document and SetSignature writes it back to the same path. Each set call saves the whole
 * document.
 */
using System;
using System.Xml;
using System.IO;

namespace Com.Sydevan.GET.ConfigurationLayer
{
    [Obsolete("Not used yet")]
    public class Signatures
    {
        private static XmlDocument signs = null;
        private static string sigfile = null;

        public static bool Init(string file)
        {
            // A missing file returns false before any state changes, so an earlier loaded document
            // stays in use.
            if (!File.Exists(file))
                return false;
            signs = new XmlDocument();
            sigfile = file;
            signs.Load(sigfile);
            return true;
        }

        private static XmlNode FindSignature(string key)
        {
            // This is a linear scan where the first entry whose key matches wins, so later
            // duplicates are never seen.
            foreach (XmlNode node in signs.SelectNodes("/signatures/md5"))
            {
                XmlAttribute attr = node.Attributes != null ? node.Attributes["key"] : null;
                if (attr != null && attr.Value == key)
                    return node;
            }
            return null;
        }

        public static string GetSignature(string key)
        {
            XmlNode n = FindSignature(key);
            // An unknown key yields an empty string, not null.
            return n!=null ? n.InnerText : string.Empty;
        }

        public static void SetSignature(string key, string sign)
        {
            XmlNode n = FindSignature(key);
            if (n != null)
                n.InnerText = sign;
            else
            {
                XmlNode n1 = signs.CreateElement("md5");
                n1.Attributes.Append(signs.CreateAttribute("key"));
                n1.Attributes["key"].Value = key;
                n1.InnerText = sign;
                // The new entry goes under the root element, so the loaded document must have one.
                signs.DocumentElement.AppendChild(n1);
            }
            // This rewrites the entire file after each update, whether an entry was changed or
            // added.
            signs.Save(sigfile);
        }
    }
    
    
}
