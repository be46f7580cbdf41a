using System;
using System.Collections.Generic;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// Holds key/value pairs parsed from a string of the form "k1=v1;k2=v2".
    /// </summary>
    public class ContextParameters
    {
        private Dictionary<string, object> parms;

        public ContextParameters()
        {
            parms = new Dictionary<string, object>();
        }

        public ContextParameters(string parms)
            : this()
        {
            ParseParameters(parms);
        }

        private void ParseParameters(string parms)
        {
            // Every non-empty ';'-separated token needs an '=': empty tokens, such as one left by a
            // trailing ';', are skipped, a value keeps any further '=', and a repeated key keeps
            // its last value.
            string[] toks = parms.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string t in toks)
            {
                // further parse them into key value pairs and save it into dictionary
                string[] kvp = t.Split(new char[] { '=' }, 2);
                this.parms[kvp[0]] = kvp[1];
            }
        }

        /// <summary>
        /// Read-only lookup that returns null for unknown keys instead of throwing.
        /// </summary>
        public string this[string key]
        {
            get
            {
                return parms.ContainsKey(key) ? (string)parms[key] : null;
            }
        }

        ~ContextParameters()
        {
            if (parms != null)
            {
                parms.Clear();
            }
        }
    }
}
