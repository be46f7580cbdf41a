/*
 * Holds one language's key-to-text translations in a single shared dictionary loaded from XML
 * files, and turns message keys into display text. Initialize or InitializeWebDictionary builds
 * the shared instance and fills it from a dictionary file whose language attribute sets the code.
 * It then adds country names from a per-language ISO 3166-1 file, and AppendXmlFile adds more
 * files that must match that language. TranslateKey goes through the instance's Translate
 * delegate, which is TranslateInternal unless OverrideTranslateFunction replaces it.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer;
using System.Reflection;

namespace Com.Sydevan.GET.ConfigurationLayer
{
	public class TranslationDictionary : StringDictionary, ITranslator
	{
        /// <summary>
        /// Marks an instance whose language is not yet known; AppendXmlFile checks for it to decide
        /// whether the next file sets the code.
        /// </summary>
        private const string NoLanguage = "??";
        /// <summary>
        /// Markers that may sit inside a key; TranslateInternal strips each one and puts a label
        /// before the result, taken from m_SubstPrefix_HH for "$HH$" or else "(HH) ".
        /// </summary>
        private static string[] _PREFIXES = new string[] { "$HH$" };

        public delegate string TranslateDelegate(string input);

        /// <summary>
        /// TranslateInternal resolves redirects by calling back through this field, so a
        /// replacement delegate also receives the redirected keys.
        /// </summary>
        public TranslateDelegate Translate;

        private static TranslationDictionary _instance;
    
        /// <summary>
        /// Replaces any existing shared instance; the main file's language becomes the code before
        /// the country-code path is built from it.
        /// </summary>
        public static void Initialize(string name, string xmlFileName, string xmlCCFileName)
        {
            _instance = new TranslationDictionary(name);
            _instance.AppendFromXML(xmlFileName, true);
            _instance.LoadISOCountryCodes(xmlCCFileName);
        }

        /// <summary>
        /// Initialize a dictionary for an ASP.NET Web application
        /// </summary>
        /// <param name="name"></param>
        /// <param name="xmlFileName"></param>
        /// <param name="xmlCCFileName"></param>
        public static void InitializeWebDictionary(Type instanceType, string name, string xmlFileName, string xmlCCFileName)
        {
            Initialize(instanceType, name, xmlFileName, xmlCCFileName);
        }

        /// <summary>
        /// Initialize a derived custom dictionary
        /// </summary>
        /// <param name="name"></param>
        /// <param name="xmlFileName"></param>
        /// <param name="xmlCCFileName"></param>
        protected static void Initialize(Type instanceType, string name, string xmlFileName, string xmlCCFileName)
        {
            // The type needs a public constructor taking one string and must derive from
            // TranslationDictionary, since the result is cast with as.
            ConstructorInfo ci = instanceType.GetConstructor(new Type[] { typeof(string) });
            
            _instance = ci.Invoke(new object[] { name }) as TranslationDictionary;
            _instance.AppendFromXML(xmlFileName, true);
            _instance.LoadISOCountryCodes(xmlCCFileName);
        }

        public static void AppendXmlFile(string xmlFileName)
        {
            // Lazily creates a default-named instance so files can be appended without Initialize;
            // such an instance gets no country codes.
            if (_instance == null)
            {
                _instance = new TranslationDictionary("GET Dictionary");
            }

            // An instance with no language yet takes it from this file; otherwise this file's
            // language attribute must match the code already held.
            _instance.AppendFromXML(xmlFileName, _instance.LangCode == NoLanguage);
        }

        public static string TranslateKey(string key)
        {
            if (_instance == null)
            {
                // With no instance every "m_" is removed, so "m_Save" returns "Save".
                return key.Replace("m_", "");
            }

            return _instance.Translate(key);
        }

        public static string TranslateKey(string format, params object[] elements)
        {
            // Formatting happens first and the formatted text is the key looked up, so
            // ("m_cc_{0}", "FR") looks up "m_cc_FR".
            return TranslateKey(String.Format(format, elements));
        }

        public static TranslationDictionary Instance
        {
            get { return _instance; }
        }
        public static object LockObject = new Object();

        private StringDictionary cc = new StringDictionary();  // Country codes

        public TranslationDictionary()
		{
            Translate = TranslateInternal;
            _lgcode = NoLanguage;
		}

        public TranslationDictionary(String Name)
            : this()
        {
            Translate = TranslateInternal;
            _name = Name;
            _lgcode = NoLanguage;
        }

        public TranslationDictionary(String Name, String lgCode)
            : this()
        {

            Translate = TranslateInternal;
            _name = Name;
            _lgcode = lgCode;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so it sets the delegate itself; Add
        /// follows StringDictionary rules, where keys compare case-insensitively.
        /// </summary>
        public TranslationDictionary(String name, String lgCode, IDictionary<String, String> translations)
        {
            Translate = TranslateInternal;
            _name = name;
            _lgcode = lgCode;

            foreach (String key in translations.Keys)
            {
                Add(key, translations[key]);
            }
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private String _name;

        /// <summary>
        /// Append key/value pairs from the opened XML file to this dictionary
        /// </summary>
        /// <param name="iXmlFileName"></param>
        public void AppendFromXML(String iXmlFileName, bool uselgcode)
        {
            // Reads every Element under a Dictionary root into this dictionary, using the root's
            // language attribute to set or check the code.
            XmlDocument XmlDoc = new XmlDocument();
            
            int added = 0;
            int dupes = 0;

            try
            {
                XmlDoc.Load(iXmlFileName);

                if (XmlDoc.DocumentElement.Name != "Dictionary")
                {
                    throw new ArgumentException("iXmlFileName", "XML file is not a dictionary file (Document element is not <Dictionary ...>)");
                }

                // With uselgcode the file's language overwrites the code; otherwise a different
                // language throws before any entry is added.
                if (uselgcode)
                {
                    XmlNode Entry = XmlDoc.DocumentElement;
                    _lgcode = Entry.Attributes["language"].Value;
                }
                else
                {
                    XmlNode Entry = XmlDoc.DocumentElement;
                    if(Entry.Attributes["language"].Value != _lgcode)
                    {
                        throw new ArgumentException("File language code does not match dictionary language code", "iXmlFileName");
                    }
                }

                String key;
                String value;
                String inner;
                bool nolf; bool trim;
                foreach (XmlElement element in XmlDoc.DocumentElement.GetElementsByTagName("Element"))
                {
                    key = element.Attributes["key"].Value.ToString();
                    // Entries already held win, so the first file loaded keeps its text; keys are
                    // case-insensitive, so "m_Ok" and "m_OK" collide.
                    if (ContainsKey(key))
                    {
                        dupes++;
                        continue;
                    }
                    
                    inner = element.InnerText;
                    // Only the exact value "Yes" counts; nolf defaults to off and trim defaults to
                    // on.
                    if (element.Attributes["nolf"] != null)
                    {
                        nolf = element.Attributes["nolf"].Value == "Yes";
                    }
                    else
                    {
                        nolf = false;
                    }
                    if (element.Attributes["trim"] != null)
                    {
                        trim = element.Attributes["trim"].Value == "Yes";
                    }
                    else
                    {
                        trim = true;
                    }

                    // With defaults, inner text "\n  Hello\\nWorld\n" is trimmed to
                    // "Hello\\nWorld" and ProcessLF makes it "Hello", a line break, then "World";
                    // with nolf="Yes" the escapes stay as typed.
                    if (nolf)
                    {
                        value = trim ? inner.Trim() : inner;
                    }
                    else
                    {
                        value = ProcessLF(trim ? inner.Trim() : inner);
                    }
                    Add(key, value);
                    added++;
                }
            }
            catch(XmlException)
            {
                throw;// dump up level
            }
            catch (FileNotFoundException)
            {
                throw;// dump up level
            }
        }
        /// <summary>
        /// The new instance has no entries or country codes, so td does all translating; its
        /// LangCode is langCode, so later appended files must match it.
        /// </summary>
        public static void OverrideTranslateFunction(TranslateDelegate td, string langCode)
        {
            _instance = new TranslationDictionary("GET Dictionary", langCode);
            _instance.Translate = td;
        }

        /// <summary>
        /// Raw line breaks and tabs from the XML layout are dropped first, then the two-character
        /// escapes become control characters, so only escapes produce breaks in the result.
        /// </summary>
        private string ProcessLF(string inner)
        {
            StringBuilder sb = new StringBuilder();

            foreach (char c in inner)
            {
                switch (c)
                {
                    case '\n':
                    case '\r':
                    case '\t':
                        continue;
                    default:
                        sb.Append(c);
                        break;
                }
            }

            sb.Replace("\\n", "\n");
            sb.Replace("\\r", "\r");
            sb.Replace("\\t", "\t");
            
            return sb.ToString();
        }

        /// <summary>
        /// Add the key/value pairs from the string[,] to this dictionary
        /// </summary>
        /// <param name="iStringTable"></param>
        public void AppendFromTable(ref String[,] iStringTable)
        {
            // Column 0 is the key and column 1 the value, and any further columns are ignored; a
            // key already present makes Add throw.
            for (int i = 0; i < iStringTable.GetLength(0); i++)
            {
                Add(iStringTable[i, 0], iStringTable[i, 1]);
            }
        }

        public string TranslateInternal(string key)
        {
            if (key == null) return String.Empty;
            if (key == String.Empty) return String.Empty;

            // Look for 'redirected' key
            if (key.StartsWith("$$"))
            {
                key = key.Replace("$$", "m_");
                return Translate(key);
            }

            // Keys without the "m_" marker are returned unchanged, so plain text passes through.
            if (!key.StartsWith("m_")) return key;
            
            String prefix = String.Empty;
            if (_PREFIXES.Length > 0)
            {
                foreach (String p in _PREFIXES)
                {
                    // For example "m_$HH$Title" is looked up as "m_Title", with the label and a
                    // space placed in front of the found text.
                    if (key.Contains(p))
                    {
                        key = key.Replace(p, "");
                        String prefixKey = String.Format("m_SubstPrefix_{0}", p.Replace("$", ""));
                        if (ContainsKey(prefixKey))
                        {
                            prefix += this[prefixKey] + " ";
                        }
                        else
                        {
                            prefix += String.Format("({0}) ", p.Replace("$", ""));
                        }
                    }
                }
            }


            if (ContainsKey(key))
            {
                String val = this[key];
                // A value starting "$$" points to another key: "$$Btn_Close" returns m_Btn_Close's
                // text, or "Close" (text after the last underscore) if that key is absent; this
                // path skips the prefix and PostProcess.
                if (val.StartsWith("$$"))
                {
                    String alt = String.Format("m_{0}", val.Substring(2));
                    if (ContainsKey(alt)) return this[alt];
                    return val.Substring(val.LastIndexOf("_")+1);
                }
                if(!String.IsNullOrEmpty(prefix)) val = prefix + val;
                return PostProcess(val);
            }

            // A missing description key falls back to the matching property key, so
            // m_propdesc_Size tries m_property_Size.
            if (key.StartsWith("m_propdesc_"))
            {
                return Translate(key.Replace("m_propdesc_", "m_property_"));
            }

            // Unknown keys come back starred without the marker, e.g. "m_Foo" gives "*Foo"; any
            // prefix label is dropped.
            return String.Format("*{0}", key.Substring(2));
        }

        private string PostProcess(string p)
        {
            // Trims only line breaks and tabs at the ends; spaces, including those after a prefix
            // label, are kept.
            return p.Trim('\n','\r','\t');
        }
        
        public override string ToString()
        {
            return String.Format("Language:{0} ({1} elements)", LangCode, Count);
        }

        /// <summary>
        /// Short alias that routes through the current Translate delegate.
        /// </summary>
        public string _T(string s)
        {
            return Translate(s);
        }

        private string _lgcode;

        public String LangCode { get { return _lgcode; } }

        /// <summary>
        /// Each "*" in the path becomes the lowercased language code, so "cc_*.xml" with "FR" loads
        /// "cc_fr.xml". A missing file returns true with nothing added, malformed XML returns
        /// false, and entries lacking a code or name element throw. Names are stored under m_cc_
        /// plus the uppercased code, and existing keys are kept.
        /// </summary>
        private bool LoadISOCountryCodes(String location)
        {
            cc.Clear();
            // location replace * with langcode
            String tpath = location.Replace("*", LangCode.ToLower());
            if (System.IO.File.Exists(tpath))
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(tpath);
                }
                catch (XmlException)
                {
                    return false;
                }
                String code;
                String name;
                String key;
                XmlNode x;
                XmlNode y;

                foreach (XmlNode country in doc.DocumentElement.GetElementsByTagName("ISO_3166-1_Entry"))
                {
                    x = country.SelectSingleNode("ISO_3166-1_Alpha-2_code");
                    y = country.SelectSingleNode("ISO_3166-1_Country_name");

                    // Accepts either capitalisation of the code element's name.
                    if (x == null) x = country.SelectSingleNode("ISO_3166-1_Alpha-2_Code");

                    if (x == null) throw new ArgumentException("Cannot find <ISO_3166-1_Alpha-2_code> or <ISO_3166-1_Alpha-2_Code> element");

                    if (y == null) throw new ArgumentException("Cannot find <ISO_3166-1_Country_name> element");

                    code = x.InnerText;
                    name = y.InnerText;
                    key = String.Format("m_cc_{0}", code.ToUpper());

                    if (!ContainsKey(key)) Add(key, name);
                }
            }

            return true;
        }

	}// end of class TranslationDictionary
}// end of namespace Com.Sydevan.GET.ConfigurationLayer
