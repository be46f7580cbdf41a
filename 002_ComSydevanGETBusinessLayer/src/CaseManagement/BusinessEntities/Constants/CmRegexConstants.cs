/*
 * Holds regular-expression patterns as string constants for checking numeric and word search text,
 * URLs and file paths; the class has no behaviour of its own.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Constants
{
    public class CmRegexConstants
    {
        #region Constants

        public const string MATCH_NON_NUMERIC_CHARACTERS = @"([^(*|%).\d.(*|%)]){1,}";

        public const string MATCH_NON_WORD_CHARACTERS = @"([^(*|%)+.\w(\s)+.(*|%|\-)]){1,}";

        public const string MATCH_WORD_CHARACTERS = @"^[%|*]+[a-zA-z0-9]+[(?<=\d\s]([a-zA-Z0-9]+\s)*[a-zA-Z0-9]+[%|*]+$";

        /// <summary>
        /// Anchored at both ends and requires an http or ftp scheme, with an optional trailing s.
        /// </summary>
        public const string REGEX_URL = @"^(http|ftp)s?://([\w\d\-%#\.@,;=&+!:]*:[\w\d\-%#\.@,;=&+!:]*@|)([\w\d\-]+\.)+[\w\d\-]+(:\d+)?(/[\w\d\-%#\.@,;+!:]*)*/?\??[\w\d\-%#\.@,;=&+!:]*$";

        /// <summary>
        /// Accepts a path that starts with a drive letter or with a double-backslash share name.
        /// </summary>
        public const string REGEX_FILE_ABSOLUTE = @"^(?:[a-zA-Z]\:|\\\\[\w\.]+\\[\w.$]+)\\([^\\""<>|]+\\)*[^\\""<>|]+$";

        public const string REGEX_FILE_WEBSTYLE = @"file:/{1,3}(\w:|)([\w\s%\d+-_\.]*/)*[\w\s%\d+-_\.]*$";

        #endregion
    }
}
