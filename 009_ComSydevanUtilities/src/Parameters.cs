using System;
using System.Collections.Generic;
using System.Text;

namespace Com.Sydevan.Utilities
{
    /// <summary>
    /// Named task parameters read from a string such as "url=http://...;mode=dynamic": pairs are
    /// cut at the separator, and each pair at the first occurrence of the assignment string.
    /// </summary>
    public class Parameters : ICloneable
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly List<string> _order = new List<string>();
        private readonly char _separator;
        private readonly string _assign;

        public Parameters(string source, char separator, string assign)
        {
            _separator = separator;
            _assign = assign;
            LoadParameters(source);
        }

        /// <summary>
        /// Adds the pairs of the given string; a name given again takes the new value. Pieces with
        /// no assignment string are ignored, and a null or empty string adds nothing.
        /// </summary>
        public void LoadParameters(string source)
        {
            if (String.IsNullOrEmpty(source)) return;
            foreach (string pair in source.Split(_separator))
            {
                int pos = pair.IndexOf(_assign, StringComparison.Ordinal);
                if (pos <= 0) continue;
                string name = pair.Substring(0, pos);
                if (!_values.ContainsKey(name)) _order.Add(name);
                _values[name] = pair.Substring(pos + _assign.Length);
            }
        }

        /// <summary>
        /// Sets the named parameter, adding it when it is not given yet.
        /// </summary>
        public void Change(string name, string value)
        {
            if (!_values.ContainsKey(name)) _order.Add(name);
            _values[name] = value;
        }

        /// <summary>
        /// Adds a parameter not given yet; a name given already throws ArgumentException.
        /// </summary>
        public void Add(string name, string value)
        {
            _values.Add(name, value);
            _order.Add(name);
        }

        /// <summary>
        /// Drops the named parameter; false when it was not given.
        /// </summary>
        public bool Remove(string name)
        {
            _order.Remove(name);
            return _values.Remove(name);
        }

        public object Clone()
        {
            return new Parameters(ToString(), _separator, _assign);
        }

        public bool ContainsParameter(string name)
        {
            return _values.ContainsKey(name);
        }

        /// <summary>
        /// The value of the named parameter, or null when it is not given.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string value;
                return _values.TryGetValue(name, out value) ? value : null;
            }
        }

        /// <summary>
        /// The parameters written back in the form they were read from.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string name in _order)
            {
                if (sb.Length > 0) sb.Append(_separator);
                sb.Append(name).Append(_assign).Append(_values[name]);
            }
            return sb.ToString();
        }
    }
}
