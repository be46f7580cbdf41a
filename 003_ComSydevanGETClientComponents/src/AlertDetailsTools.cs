/*
 * Turns raw alert-detail strings into display text for the client, driven by a type code that may
 * carry an enum name after a colon. GetFormattedValue splits list content on ';' and passes each
 * piece to GetSingleFormattedValue, which parses by type and formats with the ClientSettings
 * format strings. Types it does not recognise are passed to TokenizeTranslate, which looks up
 * every "m_" token in TranslationDictionary. Values that fail to parse are logged through TraceLog
 * and usually replaced by the translation of "m_Null". The class holds no state, so the methods
 * can be called in any order.
 */
using System.Collections.Generic;

using Com.Sydevan.GET.ConfigurationLayer;
using System.Xml.XPath;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Globalization;
using System;

namespace Com.Sydevan.GET.ClientComponents
{
    public class AlertDetailsTools
    {
        /// <summary>
        /// Traduit tous les messages systèmes contenus dans une chaine
        /// </summary>
        public static string TokenizeTranslate(string s)
        {
            // Splits on single spaces only, so two spaces in a row give an empty token, which
            // later becomes the "m_Null" translation.
            List<string> tokenList = new List<string>(s.Split(' '));

            for (int i = 0; i < tokenList.Count; ++i)
            {
                // A trailing comma is split into its own token so that "m_Key," can still match
                // the key "m_Key"; for example "m_A, x" becomes "m_A", ",", "x".
                if (tokenList[i].EndsWith(","))
                {
                    tokenList[i] = tokenList[i].Replace(",", "");
                    tokenList.Insert(i + 1, ",");
                    // Skips the comma token that was just inserted so the loop does not examine it
                    // again.
                    i++;
                }
            }

            string[] ns = new string[tokenList.Count];

            for (int i = 0; i < tokenList.Count; ++i)
            {
                if (tokenList[i].StartsWith("m_"))
                {
                    string val = TranslationDictionary.TranslateKey(tokenList[i]);
                    // A translation starting with "$$" points at another key: for instance "$$B"
                    // becomes "m_B" and is looked up a second time.
                    if (val.StartsWith("$$"))
                    {
                        // valeur par référence.
                        val = val.Replace("$$", "m_");
                        ns[i] = TranslationDictionary.TranslateKey(val);
                    }
                    else
                    {
                        ns[i] = (tokenList[i].StartsWith("m_") ? TranslationDictionary.TranslateKey(tokenList[i]) : (string.IsNullOrEmpty(tokenList[i]) ? TranslationDictionary.TranslateKey("m_Null") : tokenList[i]));
                    }
                }
                else
                {
                    ns[i] = (tokenList[i].StartsWith("m_") ? TranslationDictionary.TranslateKey(tokenList[i]) : (string.IsNullOrEmpty(tokenList[i]) ? TranslationDictionary.TranslateKey("m_Null") : tokenList[i]));
                }
            }

            // Joining with spaces gives "T , x" for the example above, and the Replace puts the
            // comma back against its word as "T, x".
            return string.Join(" ", ns).Replace(" ,", ",");
        }

        /// <summary>
        /// For a list, each ';'-separated item is formatted as a usual value;
        /// any other type is formatted as a single value.
        /// </summary>
        public static void GetFormattedValue(string content, string type, ref List<string> values)
        {
            // Only the full word "list" is split here, so a type of "l" goes to the default
            // branch, where GetSingleFormattedValue keeps just the first ';' item. The caller must
            // pass a list that already exists, because results are appended to it.
            switch (type.ToLowerInvariant())
            {
                case "list":
                    foreach (string tvalue in content.Split(';'))
                    {
                        // Each item is passed on with type "list", and GetSingleFormattedValue
                        // returns it unchanged because it contains no ';'.
                        values.Add(GetSingleFormattedValue(tvalue, type));
                    }
                    break;
                default:
                    values.Add(GetSingleFormattedValue(content, type));
                    break;
            }
        }

        /// <summary>
        /// Gets a formatted value from a string, given its type, and apply some 
        /// adaptations to that value: translate enums, convert money, etc.
        /// For example if the string content is an enum integer value, it will
        /// be translated into its client language equivalent.
        /// </summary>
        public static string GetSingleFormattedValue(string content, string type)
        {
            string retval = string.Empty;
            string enumName = string.Empty;

            // Splits at the first colon, so "e:Color" gives type "e" and enumName "Color".
            if (type.Contains(":"))
            {
                enumName = type.Substring(type.IndexOf(":") + 1);
                type = type.Substring(0, type.IndexOf(":"));
            }

            switch (type.ToLowerInvariant())
            {
                case "e":
                case "enum":
                    if (string.IsNullOrEmpty(enumName))
                    {
                        throw new ArgumentNullException("enumName");
                    }

                    // On accepte également les enums non présents dans le dictionnaire (pour le Schedule, par exemple)
                    if (BODictionary.GetTypeDef(enumName) == null)
                    {
                        TraceLog.Append(Severity.Error, "Found enum type in alert details that doesn't correspond to any type: {0}", enumName);
                    }

                    int newContent = 0;

                    if (int.TryParse(content, NumberStyles.Integer, CultureInfo.InvariantCulture, out newContent))
                    {
                        // Builds a key such as "m_Color_3" for content "3". Its translation is
                        // then translated again, so it may itself be a key.
                        string tmp = TranslationDictionary.TranslateKey(string.Format("m_{0}_{1}", enumName, newContent));

                        retval = TranslationDictionary.TranslateKey(tmp);
                    }
                    else
                    {
                        TraceLog.Append(Severity.Error, "Unable to cast value {0} into integer - string content copied instead", content);
                        // Non-numeric enum content is shown inside parentheses rather than as
                        // "m_Null", so the raw value stays visible.
                        retval = string.Format("({0})", content);
                    }

                    break;

                case "integer":
                case "int":
                case "i":
                    int ivalue = 0;
                    if (int.TryParse(content, NumberStyles.Integer, CultureInfo.InvariantCulture, out ivalue))
                    {
                        retval = ivalue.ToString(ClientSettings.DefaultIntegerFormatString, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        TraceLog.Append(Severity.Error, "Unable to cast value [{0}] into integer or decimal - null value returned", content);
                        retval = TranslationDictionary.TranslateKey("m_Null");
                    }
                    break;

                case "f":
                case "r":
                case "float":
                case "single":
                case "double":
                case "real":
                    double value = 0;

                    if (double.TryParse(content, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        // Values strictly between -1 and 1, such as 0.5, use the weight format;
                        // values like 1 or -2.3 use the general floating-point format.
                        if (Math.Abs(value) < 1)
                        {
                            retval = value.ToString(ClientSettings.DefaultWeightFormatString, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            retval = value.ToString(ClientSettings.DefaultFloatingPointFormatString, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        TraceLog.Append(Severity.Error, "Unable to cast value {0} into double - null value returned", content);
                        retval = TranslationDictionary.TranslateKey("m_Null");
                    }

                    break;

                case "d":
                case "date":
                case "datetime":
                    DateTime date;

                    // Only an exact eight-digit year-month-day string is accepted; any other date
                    // text becomes the "m_Null" translation.
                    if (DateTime.TryParseExact(content, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out date))
                    {
                        retval = date.ToString(ClientSettings.DefaultDateFormatString, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        TraceLog.Append(Severity.Error, "Unable to cast value {0} into decimal (money) - null value returned", content);
                        retval = TranslationDictionary.TranslateKey("m_Null");
                    }
                    break;

                case "l":
                case "list":
                    retval = content.Split(';')[0];
                    break;

                case "money":
                case "m":
                    decimal dvalue = 0;

                    // The input is read with the installed UI culture but written with the
                    // invariant culture. Content that does not parse is returned exactly as it
                    // came.
                    if (decimal.TryParse(content, NumberStyles.Number, CultureInfo.InstalledUICulture, out dvalue))
                    {
                        // on garde cette valeur pour permettre les tris sur cette colonne, autrement on aurait
                        // affaire à des strings.
                        retval = dvalue.ToString(ClientSettings.DefaultMoneyFormatString, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        retval = content;
                    }
                    break;

                // Les types non reconnus sont quand même traduits si possible
                // C'est le cas des alertes qui envoient directement un code traduisible
                default:
                    // Only spaces are trimmed before tokenizing; tabs and line breaks stay inside
                    // the tokens.
                    retval = TokenizeTranslate(content.Trim(' '));
                    break;
            }

            return retval;
        }
    }
}
