/*
 * Parses a user agent string into application name, application version, operating system,
 * messaging protocol version and a GET-client flag, and builds strings in the layout its
 * GET-client decoder reads. The constructor first normalises the text with PreFilter, so that
 * spaces and "; " inside the parenthesised part no longer split it. Decode then picks a single
 * decoder by testing prefixes and substrings in a fixed order. Because a space separates top-level
 * segments and ';' separates fields inside the parentheses, every decoder indexes into these
 * splits by position. Any exception from decoding is swallowed, so fields keep their defaults or
 * whatever was set before the failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Com.Sydevan.Utilities
{
    /// <summary>
    /// Decodes a user agent string created by the Info-CMM Java client.
    /// </summary>
    public sealed class UserAgent
    {
        /// <summary>
        /// This is the pre-filtered form of the input; all decoders split it, not the raw string.
        /// </summary>
        private string uastring;
        private string appname;
        private Version appver;
        private string os;
        private Version msgver;
        private bool isget;

        /// <summary>
        /// Security markers that BuildUserAgentString places as the second field inside the
        /// parentheses.
        /// </summary>
        public const char UserAgentSecurityStrong = 'U';
        public const char UserAgentSecurityWeak = 'I';
        public const char UserAgentSecurityNone = 'N';

        public UserAgent(string uastring)
        {
            // PreFilter runs outside the try, so a null argument throws from the constructor while
            // decoding failures do not.
            this.uastring = PreFilter(uastring);

            // Defaults returned when no decoder matches or decoding stops early.
            appname = @"Unknown";
            appver = new Version(0, 0, 0, 0);
            msgver = new Version(0, 0, 0, 0);
            os = @"Unknown";
            isget = false;

            try
            {
                // Decoders can throw on short splits or unparsable versions; the catch keeps
                // whatever fields were assigned before that point.
                Decode();
            }
            catch (Exception) { }
        }

        public string Application
        {
            get { return appname; }
        }

        public Version ApplicationVersion
        {
            get { return appver; }
        }

        public string OperatingSystem
        {
            // PreFilter turned spaces inside parentheses into underscores; this restores them for
            // display, so Windows_NT_6.1 becomes Windows NT 6.1.
            get { return os.Replace('_', ' '); }
        }

        /// <summary>
        /// Is this client a GET client?
        /// </summary>
        public bool IsGETClient
        {
            get { return isget; }
        }

        /// <summary>
        /// Version of messaging protocol of this client.
        /// </summary>
        public Version MessagingVersion
        {
            get { return msgver; }
        }

        void Decode()
        {
            // Branch order matters because a string matching several tests is handled only by the
            // first: the old GET prefix is tested before GETClient, Trident before MSIE, and
            // Chrome before Safari.
            if (uastring.StartsWith(@"GET Client Application"))
            {
                isget = true;
                appname = @"GET Client (old)";
                // 20050502 version
                string[] substr = uastring.Split(';');
                // Expects exactly three ';' parts, a name, Version=... and Messaging Version=...;
                // any other count leaves only the name and GET flag set.
                if (substr.Length != 3) return;

                if (substr[1].StartsWith(@"Version="))
                {
                    // Takes the text after '='; an unparsable version leaves appver at its
                    // default.
                    string verstr = substr[1].Substring(substr[1].IndexOf('=') + 1);
                    try
                    {
                        appver = new Version(verstr);
                    }
                    catch (Exception) { }
                }

                // Messaging Version=0.4.4
                if (substr[2].StartsWith(@"Messaging Version="))
                {
                    string verstr = substr[2].Substring(substr[2].IndexOf('=') + 1);
                    try
                    {
                        msgver = new Version(verstr);
                    }
                    catch (Exception) { }
                }
            }
            // Since
            // 20060331 version
            else if (uastring.StartsWith(@"GETClient"))
            {
                DecodeGET();
            }
            else if (uastring.StartsWith(@"BODicExplorer"))
            {
                DecodeBODicExplorer();
            }
            else if (uastring.Contains("Trident"))
            {
                // Trident is tested before MSIE, so strings carrying both go to DecodeIERecent.
                DecodeIERecent();
            }
            else if (uastring.Contains("MSIE"))
            {
                DecodeIE();
            }
            else if (uastring.Contains(@"Firefox"))
            {
                DecodeFF();
            }
            // Amaya/9.53 libwww/5.4.0
            else if (uastring.StartsWith(@"amaya"))
            {
                appname = @"Amaya";
                // The version is the text between '/' and the first space.
                string verstr = uastring.Substring(0, uastring.IndexOf(' '));
                appver = new Version(verstr.Substring(verstr.IndexOf('/') + 1));
            }
            // Mozilla/5.0 (Windows NT 6.1; WOW64; rv:5.0) Gecko/20121217 Firefox/9.0 Avant Browser/1.2.789rc3 (5.0.1.2)
            else if (uastring.Contains(@"Avant Browser"))
            {
                // Only the name is set; version and OS stay at their defaults.
                appname = @"Avant Browser";
            }

            else if (uastring.Contains(@"Chrome"))
            {
                string[] substr = uastring.Split(' ');
                // Takes the second-to-last space segment, where Chrome/x sits ahead of a trailing
                // Safari/y segment; if it does not start with Chrome, only the defaults remain.
                string name = substr[substr.Length - 2];
                if (name.StartsWith(@"Chrome"))
                {
                    appname = @"Chrome";
                    appver = new Version(name.Substring(name.IndexOf('/') + 1));
                }
            }
            // Mozilla/4.75 (X11; U; Linux i686; en-US; rv:1.4) Gecko/20030619 Netscape/7.1 (ax)
            else if (uastring.Contains(@"Netscape"))
            {
                string[] substr = uastring.Split(' ');
                // Netscape must be the last space segment for name and version to be set.
                string name = substr[substr.Length - 1];
                if (name.StartsWith(@"Netscape"))
                {
                    appname = @"Netscape Navigator";
                    appver = new Version(name.Substring(name.IndexOf('/') + 1));
                }
            }
            else if (uastring.StartsWith(@"Opera"))
                DecodeOpera();
            else if (uastring.Contains(@"Safari"))
                DecodeSafari();
        }

        void DecodeSafari()
        {
            // Because PreFilter replaced spaces from the first '(' to the last ')', substr[1]
            // holds everything between them as one segment, and dropping its first and last
            // characters removes those parentheses.
            string[] substr = uastring.Split(' ');

            string mozStr = substr[0];

            string firstSegment = substr[1];
            string firstSegmentContent = firstSegment.Substring(1, firstSegment.Length - 2);
            string[] firstSegmentContentFields = firstSegmentContent.Split(';');

            string lastFragment = substr[substr.Length - 1];

            // Only a trailing Safari/x segment sets name, version and OS; the OS is the third ';'
            // field.
            if (lastFragment.StartsWith(@"Safari"))
            {
                appname = @"Safari";
                appver = new Version(lastFragment.Substring(lastFragment.IndexOf('/') + 1));
                os = firstSegmentContentFields[2];
            }
        }

        void DecodeOpera()
        {
            // The name is set first, so it survives even if the OS lookup below throws.
            appname = @"Opera";

            string[] substr = uastring.Split(' ');
            string mozStr = substr[0];

            string firstSegment = substr[1];
            string firstSegmentContent = firstSegment.Substring(1, firstSegment.Length - 2);
            string[] firstSegmentContentFields = firstSegmentContent.Split(';');

            // The first ';' field inside the parentheses is taken as the OS.
            os = firstSegmentContentFields[0];
        }

        /// <summary>
        /// Decode a Java (or .NET) GET client string.
        /// </summary>
        void DecodeGET()
        {
            // Reads appName/appVer (osName;security;osVer;lang) followed by one more segment;
            // msgver is set only when that last segment starts with Messaging.
            isget = true;
            appname = @"GET Client";

            string[] substr = uastring.Split(' ');
            // A string without the third segment, such as one built without otherName, stops here
            // with only the name and the flag set.
            if (substr.Length != 3) return;

            appver = new Version(substr[0].Substring(substr[0].IndexOf('/') + 1));
            if (substr[1].StartsWith(@"("))
            {
                string substrcontent = substr[1].Substring(1, substr[1].Length - 2);
                string[] substrcomp = substrcontent.Split(';');
                // Field 2 is the numeric OS version, which GetOSName maps to a name; for example
                // 6.1.7601 gives "Windows Seven/2008 R2".
                os = GetOSName(substrcomp[2]);
            }
            else
                return;
            // The last of the three space segments carries the messaging version after '/'.
            string msgstr = substr[substr.Length - 1];
            if (msgstr.StartsWith(@"Messaging"))
                msgver = new Version(msgstr.Substring(msgstr.IndexOf(@"/") + 1));
        }

        /// <summary>
        /// Maps a dotted version to a Windows name by major, minor, build and revision. new Version
        /// throws on text that is not two to four numeric parts, and the constructor's catch
        /// absorbs this. Combinations with no matching case, such as major 5 minor 2 with a build
        /// other than 2600 or 3790, return just "Windows ".
        /// </summary>
        string GetOSName(string versionString)
        {
            Version v = new Version(versionString);

            System.Text.StringBuilder rtn = new System.Text.StringBuilder("Windows ");

            switch (v.Major)
            {
                case 5:
                    switch (v.Minor)
                    {
                        case 0:
                            rtn.Append(@"2000");
                            break;
                        case 1:
                            rtn.Append(@"XP x86");
                            break;
                        case 2:
                            // Revision is -1 when the string has only three parts, so 5.2.2600
                            // yields "Windows XP" with no suffix, while 5.2.2600.3000 yields
                            // "Windows XP SP3".
                            if (v.Build == 2600)
                            {
                                rtn.Append(@"XP");
                                if (v.Revision == 1105 || v.Revision == 1106)
                                {
                                    rtn.Append(@" SP1");
                                }
                                if (v.Revision == 2180)
                                {
                                    rtn.Append(@" SP2");
                                }
                                if (v.Revision > 2180)
                                {
                                    rtn.Append(@" SP3");
                                }
                                //Major.MajorRevision - Minor.MinorRevision
                                //Windows Major.S - Internal.B
                                //Different versions       
                                //5.1.2600.0 - XP 
                                //5.1.2600.1105 - XP SP1 Beta
                                //5.1.2600.1106 - XP with SP1
                                //5.1.2600.2180 - XP with SP2
                                //5.2.3790.0 - Server 2003
                                //5.2.3790.1180  -  Server 2003 SP1/SP2
                            }
                            else if (v.Build == 3790)
                            {
                                rtn.Append(@"Server 2003");
                                if (v.Revision == 1180)
                                {
                                    rtn.Append(@" SP1");
                                }
                            }
                            break;
                        default:
                            rtn.AppendFormat("Unknown {0}", v);
                            break;
                    }
                    break;
                case 6:
                    switch (v.Minor)
                    {
                        case 0:
                            // Builds 6000 to 6002 get names, other builds of 6000 or more append
                            // nothing, and builds below 6000 get the pre-release label.
                            if (v.Build >= 6000)
                            {
                                //Different Version
                                //6.0.6000  ' Vista
                                //6.0.6001 ' Server 2008
                                switch (v.Build)
                                {
                                    case 6000:
                                        rtn.Append(@"Vista");
                                        break;
                                    case 6001:
                                        rtn.Append(@"Server 2008");
                                        break;
                                    case 6002:
                                        rtn.Append(@"Vista SP2");
                                        break;
                                }
                            }
                            else
                            {
                                rtn.Append(@"Vista (RTM/RC/Beta version)");
                            }
                            break;
                        case 1:
                            rtn.Append(@"Seven/2008 R2");
                            break;
                        case 2:
                            rtn.Append(@"8.0/2012");
                            break;
                        case 3:
                            rtn.Append(@"8.1/2012 R2");
                            break;
                        default:
                            rtn.AppendFormat("Unknown {0}", v);
                            break;
                    };
                    break;
                default:
                    rtn.AppendFormat("Unknown {0}", v);
                    break;

            }
            return rtn.ToString();
        }

        /// <summary>
        /// Decode a user agent of the Dictionary Editor.
        /// </summary>
        void DecodeBODicExplorer()
        {
            // Uses the same layout as DecodeGET, except that field 2 is kept as raw OS text
            // instead of going through GetOSName, and the client is not marked as GET.
            isget = false;
            appname = @"Dictionary Explorer";

            string[] substr = uastring.Split(' ');
            if (substr.Length != 3) return;

            // The version is the text after the first '/' in the first segment.
            appver = new Version(substr[0].Substring(substr[0].IndexOf('/') + 1));
            if (substr[1].StartsWith(@"("))
            {
                string substrcontent = substr[1].Substring(1, substr[1].Length - 2);
                string[] substrcomp = substrcontent.Split(';');
                os = substrcomp[2];
            }
            else
                return;
            string msgstr = substr[substr.Length - 1];
            if (msgstr.StartsWith(@"Messaging"))
                msgver = new Version(msgstr.Substring(msgstr.IndexOf(@"/") + 1));
        }
        /// <summary>
        /// Decode a FireFox UA string.
        /// </summary>
        void DecodeFF()
        {
            appname = "FireFox";

            string[] substr = uastring.Split(' ');
            // The version comes from the last space segment, so Firefox/9.0 gives 9.0; a last
            // segment without '/' yields 1.0.0.0.
            string verstr = substr[substr.Length - 1];
            if (verstr.IndexOf('/') > -1)
                appver = new Version(verstr.Substring(verstr.IndexOf('/') + 1));
            else
                appver = new Version(1, 0, 0, 0);


            // get the OS string.
            if (substr[1].StartsWith(@"("))
            {
                // The third ';' field inside the parentheses becomes the OS.
                string substrcontent = substr[1].Substring(1, substr[1].Length - 2);
                string[] substrcomp = substrcontent.Split(';');
                os = substrcomp[2];
            }
        }

        /// <summary>
        /// Decode an IE UA string.
        /// </summary>
        void DecodeIE()
        {
            string[] substr = uastring.Split(' ');

            appname = @"Internet Explorer";

            // After PreFilter, "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1)" splits so that
            // substr[1] is "(compatible;MSIE_8.0;Windows_NT_6.1)"; the parentheses are stripped
            // before splitting on ';'.
            string uaseg = substr[1].Substring(1, substr[1].Length - 2);
            string[] uafields = uaseg.Split(';');

            os = uafields[2];    // The third field contains OS info.

            string verstr = uafields[1];
            // A trailing 'b' is dropped so the rest parses as a Version.
            if (verstr.EndsWith(@"b"))
                verstr = verstr.Remove(verstr.Length - 1);
            // The version follows the underscore that PreFilter put in place of the space, so
            // MSIE_8.0 gives 8.0.
            if (verstr.StartsWith(@"MSIE"))
                appver = new Version(verstr.Substring(verstr.IndexOf('_') + 1));
        }


        // Mozilla/5.0 (compatible, MSIE 11, Windows NT 6.3; Trident/7.0; .NET4.0E; ASU2JS) like Gecko
        void DecodeIERecent()
        {
            appname = @"Internet Explorer";
            // The version is fixed at 11.0 rather than read from the string.
            appver = new Version(11, 0);

            string[] substr = uastring.Split(' ');
            string uaseg = substr[1].Substring(1, substr[1].Length - 2);
            string[] uafields = uaseg.Split(';');

            // When the first field holds comma-separated parts, the OS is the text after the last
            // comma; for the example above that is _Windows_NT_6.3, which OperatingSystem shows
            // with a leading space.
            if (uafields[0].Contains("MSIE"))
            {
                os = uafields[0].Substring(uafields[0].LastIndexOf(',') + 1);
            }
            else
            {
                os = uafields[0];
            }
        }

        /// <summary>
        /// This function removes the space after every ";" and replaces " " with "_"
        /// inside the parentheses. We need to remove these things because
        /// we will use " " and ";" as string separators.
        /// </summary>
        string PreFilter(string uastring)
        {
            // Dropping the space after ';' first keeps field lists from splitting on spaces.
            string rtn = uastring.Replace(@"; ", @";");

            int a = rtn.IndexOf('(');
            int b = rtn.LastIndexOf(')');

            if (a > -1 && b > -1)
            {
                string strcontent = rtn.Substring(a + 1, b - a - 2);
                System.Text.StringBuilder sb = new System.Text.StringBuilder(rtn);
                // Replaces spaces from the first '(' up to, but not including, the last ')', so
                // text between separate parenthesised groups is merged into one space segment.
                sb.Replace(' ', '_', a, b - a);
                rtn = sb.ToString();
            }
            return rtn;
        }

        /// <summary>
        /// Build a user agent string according to the convention.
        /// </summary>
        /// <param name="appName">Application name.</param>
        /// <param name="appVer">Version information. Always in the form of a string with the format "%d.%d.%d.%d"</param>
        /// <param name="osName">Name of the operating system.</param>
        /// <param name="security">Any character might be used according to convention. Only values provided in the constants should be used. They are UserAgentSecurityStrong, UserAgentSecurityWeak and UserAgentSecurityNone.</param>
        /// <param name="osVer">Version of the operation system in question.</param>
        /// <param name="langCode">In accordance with ISO 639 codes. Examples: zh-Hant-TW, en-US, zh-Hans-CN.</param>
        /// <param name="otherName">Other informational items that will be included after the main frame (appName/appver (osInfo)).</param>
        /// <param name="otherVer">Version of the other informational items. Both otherName and otherVer must be null, or they will not be properly included in the UA string.</param>
        public static string BuildUserAgentString(string appName, string appVer, string osName,
                        char security, string osVer, string langCode,
                        string otherName = null, string otherVer = null)
        {
            if (String.IsNullOrEmpty(otherName) || String.IsNullOrEmpty(otherVer))
            {
                return String.Format(@"{0}/{1} ({2};{3};{4};{5})", appName, appVer, osName, security, osVer, langCode);
            }

            return String.Format(@"{0}/{1} ({2};{3};{4};{5}) {6}/{7}", appName, appVer, osName, security, osVer, langCode,
                        otherName, otherVer);

        }

        /// <summary>
        /// A shortcut to automatically extract the name and version information from the assembly being passed in. If the assembly is already an EXE file
        /// in its original residence, then we directly pass the FileVersion information from it. If it is some other module, we get the version info from
        /// the metadata from the assembly, which is automatically set in the project configuration.
        /// </summary>
        /// <param name="appAssembly">The assembly containing the information we need.</param>
        /// <param name="langCode">The current language user has selected. In ISO 639 format.</param>
        /// <param name="security">What sort of security measures are we in place. See UserAgent.UserAgentSecurityStrong, etc.</param>
        /// <param name="otherAssembly">Other assemblies we may also want to include.</param>
        /// <returns>A well-formatted user agent string</returns>
        public static string BuildUserAgentString(Assembly appAssembly, string langCode, char security, Assembly otherAssembly = null)
        {

            string appName;
            string appVersion;

            ExtractAssemblyInfo(appAssembly, out appName, out appVersion);

            // The OS name comes from Util.GetOSVersion and the numeric version from
            // Environment.OSVersion; spaces in either become underscores when PreFilter parses the
            // string back.
            string osName = Util.GetOSVersion();
            string osVersion = Environment.OSVersion.Version.ToString();

            string otherName = null;
            string otherVersion = null;

            if (otherAssembly != null)
            {
                ExtractAssemblyInfo(otherAssembly, out otherName, out otherVersion);
            }
            return BuildUserAgentString(appName, appVersion, osName, security, osVersion, langCode, otherName, otherVersion);



        }

        private static void ExtractAssemblyInfo(Assembly assembly, out string name, out string version)
        {
            // An assembly loaded from a file on disk reports that file's name and FileVersion;
            // otherwise, such as with an empty Location, the assembly name and its metadata
            // version are used.
            if (File.Exists(assembly.Location))
            {
                FileInfo fi = new FileInfo(assembly.Location);
                FileVersionInfo fv = FileVersionInfo.GetVersionInfo(assembly.Location);

                name = Path.GetFileNameWithoutExtension(fi.Name);
                version = fv.FileVersion.ToString();

            }
            else
            {
                name = assembly.GetName().Name;
                version = assembly.GetName().Version.ToString();
            }
        }
    }
}
