/*
 * Checks candidate passwords against a configurable policy: an optional minimum and maximum
 * length, required lower-case, upper-case and digit characters, a set of characters of which at
 * least one must appear, and a fixed list of characters that are always rejected. IsValid combines
 * these checks through the private counting helpers. A policy can also be written as a
 * semicolon-separated string with the keys MIN, MAX, LCS, UCS, NUM and SPC: ToString writes it and
 * TryParse reads it back. The IXmlSerializable members exist, but reading and writing XML is not
 * supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace Com.Sydevan.GET.BusinessLayer.Admin
{
    public sealed class PasswordPolicy : IXmlSerializable
    {
        private bool lowerCaseLetters = true;
        private bool upperCaseLetters = true;
        private bool numbers = true;
        /// <summary>
        /// These defaults apply only to the parameterless constructor; under that policy a password
        /// needs at least one of these characters.
        /// </summary>
        private char[] extraCharsAllowed = new char[] { '=', '+', '-', '.', '#', '@', '€', '&' };
        /// <summary>
        /// -1 means no bound, and IsValid then skips the length check on that side.
        /// </summary>
        private int minSz = -1;
        private int maxSz = -1;

        private const string _numbers = "0123456789";
        private const string _upper = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string _forbidden = "\"\\<>[]`´²³'(){}:§^_*/,;~%|";

        public PasswordPolicy() { }
        /// <summary>
        /// extraCharsAllowed may be null or empty, which removes the at-least-one-of rule; the
        /// array reference is stored as passed.
        /// </summary>
        public PasswordPolicy(int minSz, int maxSz, bool lowerCaseLetters, bool upperCaseLetters, bool numbers, params char[] extraCharsAllowed)
        {
            this.lowerCaseLetters = lowerCaseLetters;
            this.upperCaseLetters = upperCaseLetters;
            this.numbers = numbers;
            this.extraCharsAllowed = extraCharsAllowed;
            this.minSz = minSz;
            this.maxSz = maxSz;
        }

        public bool MustContainUpperCaseLetters
        {
            get
            {
                return upperCaseLetters;
            }
        }

        public bool MustContainLowerCaseLetters
        {
            get
            {
                return lowerCaseLetters;
            }
        }

        public bool MustContainNumerics
        {
            get
            {
                return numbers;
            }
        }

        public char[] MustContainAtLeastOneOf
        {
            get
            {
                return extraCharsAllowed;
            }
        }

        public int MinimalLength
        {
            get
            {
                return minSz;
            }
        }

        public int MaximalLength
        {
            get
            {
                return maxSz;
            }
        }

        public string IllegalCharactersInPassword
        {
            get
            {
                return _forbidden;
            }
        }

        /// <summary>
        /// Every rule is evaluated and ANDed into status, so any failed rule gives false. With the
        /// default policy, "Abc1" passes the letter and digit checks but has none of the extra
        /// characters and fails, while "Abc1#" passes. s must not be null, because
        /// ContainsIllegalChars enumerates it on every call.
        /// </summary>
        public bool IsValid(string s)
        {
            bool status = true;

            if (minSz != -1 && s.Length < minSz)
                status = false;

            if (maxSz != -1 && s.Length > maxSz)
                status = false;

            if (lowerCaseLetters && CountLowerCaseLetters(s) == 0)
                status = false;

            if (upperCaseLetters && CountUpperCaseLetters(s) == 0)
                status = false;

            if (numbers && CountNumbers(s) == 0)
                status = false;

            if (extraCharsAllowed != null && extraCharsAllowed.Length > 0)
                status &= ContainsAtLeastOneOf(s, extraCharsAllowed);

            if (minSz != -1)
                status &= (s.Length >= minSz); 

            if (maxSz != -1)
                status &= (s.Length <= maxSz);

            /*
             * A password should contain no potential reserved XML characters
             * otherwise data binding request will fail
             * */
            if (ContainsIllegalChars(s))
                status = false;

            return status;
            
        }

        private bool ContainsIllegalChars(string s)
        {
            foreach (char c in s)
            {
                if (_forbidden.IndexOf(c) >= 0)
                    return true;
            }

            return false;
        }

        private int CountNumbers(string s)
        {
            return Count(s, _numbers);
        }

        /// <summary>
        /// True when s contains any listed character: with the list '#','@', "pa#s" gives true and
        /// "pass" gives false.
        /// </summary>
        private bool ContainsAtLeastOneOf(string s, char[] extraCharsAllowed)
        {
            int test = 0;
            foreach (char c in extraCharsAllowed)
            {
                if (s.IndexOf(c) >= 0)
                    test++;
            }

            return test > 0;
        }

        private int CountUpperCaseLetters(string s)
        {
            return Count(s, _upper);
            
        }

        /// <summary>
        /// Lower-casing A–Z gives only a–z, so an accented letter such as 'é' counts as neither
        /// lower case nor upper case.
        /// </summary>
        private int CountLowerCaseLetters(string s)
        {
            return Count(s, _upper.ToLowerInvariant());
        }

        /// <summary>
        /// Counts the characters of s that occur anywhere in pattern; a null or empty s gives 0.
        /// </summary>
        private int Count(string s, string pattern)
        {
            int t = 0;
            if (!string.IsNullOrEmpty(s))
            {
                foreach (char c in s)
                {
                    if (pattern.IndexOf(c) > -1)
                        t++;
                }
            }
            return t;
        }

        /// <summary>
        /// Produces text such as "MIN=8;MAX=-1;LCS=True;UCS=True;NUM=True;SPC=[#@]". SPC is left
        /// out when there are no extra characters.
        /// </summary>
        public override string ToString()
        {
            List<string> tmp = new List<string>();
            tmp.Add(string.Format("MIN={0}", minSz));
            tmp.Add(string.Format("MAX={0}", maxSz));
            tmp.Add(string.Format("LCS={0}", lowerCaseLetters));
            tmp.Add(string.Format("UCS={0}", upperCaseLetters));
            tmp.Add(string.Format("NUM={0}", numbers));
            if (extraCharsAllowed != null && extraCharsAllowed.Length > 0)
                tmp.Add(string.Format("SPC=[{0}]", new string(extraCharsAllowed)));
            return string.Join(";", tmp.ToArray());
        }

        /// <summary>
        /// Unknown keys and pairs without '=' are ignored, and the method always returns true; a
        /// null s throws at Split. Missing keys give -1 bounds and true flags. A missing SPC gives
        /// no extra-character rule, unlike the parameterless constructor.
        /// </summary>
        public static bool TryParse(string s, out PasswordPolicy policy)
        {
            string[] parts = s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int min = -1;
            int max = -1;
            bool upper = true;
            bool lower = true;
            bool num = true;
            char[] allowed = null;

            string key;
            string val;
            foreach (string pair in parts)
            {
                if (pair.Contains('='))
                {
                    // Splitting at the first '=' lets the SPC list itself hold '=': "SPC=[=+]"
                    // gives the key "SPC" and the value "[=+]".
                    key = pair.Substring(0, pair.IndexOf('='));
                    val = pair.Substring(pair.IndexOf('=') + 1);

                    // A failed TryParse sets its output to 0 or false, so "MIN=x" gives a minimum
                    // of 0 and "LCS=x" drops the lower-case rule; only NUM is reset to true. For
                    // SPC the outer brackets are stripped, so "[#@]" gives '#','@', and "[]" gives
                    // nothing.
                    if (key == "MIN")
                        int.TryParse(val, out min);
                    else if (key == "MAX")
                        int.TryParse(val, out max);
                    else if (key == "LCS")
                        bool.TryParse(val, out lower);
                    else if (key == "UCS")
                        bool.TryParse(val, out upper);
                    else if (key == "NUM")
                    {
                        if (!bool.TryParse(val, out num))
                            num = true;
                    }
                    else if (key == "SPC" && val.Length - 2 > 0)
                        allowed = val.ToCharArray(1, val.Length - 2);
                }
            }

            policy = new PasswordPolicy(min, max, lower, upper, num, allowed);
            return true;
        }

        #region IXmlSerializable Membres

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reading or writing a policy through IXmlSerializable throws NotSupportedException.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new NotSupportedException();
        }

        #endregion
    }

}
