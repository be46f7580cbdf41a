/*
 * Turns command-line flags into a static table of named values and keeps the raw array so the
 * command line can be counted and rebuilt. SetArguments must run first, because until then the
 * table is null and every lookup throws. Callers read results by the public arg* keys, not by the
 * flag text. Flags match case-insensitively, but each value is cut from the original argument, so
 * its case is kept.
 */
using System;
using System.Collections.Generic;

namespace Com.Sydevan.GET.ClientApp
{
    class ApplicationArguments
    {
        /// <summary>
        /// Keys for GetArgument and ArgumentExists; the parm* constants below are the matching
        /// command-line prefixes.
        /// </summary>
        public const string argForceServerURL   = "ForcedServerURL";
        public const string argQueryConfigFile  = "QueryConfigFile";
        public const string argForceConfig      = "ForcedConfigFile";
        public const string argHelp             = "Help";
        public const string argRemoteConfig     = "RemoteConfig";
        public const string argUsername         = "Username";
        public const string argPassword         = "Password";
        public const string argForceLanguage = "ForceLanguage";

        /// <summary>
        /// Prefixes ending in ':' take the value right after the colon. For the others the value
        /// starts one character after the prefix, so "-u:name" yields "name".
        /// </summary>
        private const string parmForceServerURL = "-s:";
        private const string parmQueryConfigFile = "-q";
        private const string parmForceConfig = "-c:";
        private const string parmHelp = "-h";
        private const string parmRemoteConfig = "-r";
        private const string parmUsername = "-u";
        private const string parmPassword = "-p";
        private const string parmForceLanguage = "-fl";
        private static Dictionary<string, string> args;

        public static void SetArguments(string[] args)
        {
            rawargs = args;
            ApplicationArguments.args = new Dictionary<string, string>();

            int n = args == null ? 0 : args.Length;
            int i = 0;
            if (args == null)
                return;

            // A non-null array always starts the query flag at "N", while a null array leaves the
            // table empty and this key absent.
            ApplicationArguments.args.Add(argQueryConfigFile, "N");

            for (; i < n; i++)
            {
                string arg = args[i];

                // parse arguments only with the "-" flag
                if (arg.StartsWith("-"))
                {
                    // This check sits outside the else-if chain, but no other prefix matches
                    // "-fl", so such an argument is stored only here; "-fl:de" stores "de".
                    if(arg.ToLower().StartsWith(parmForceLanguage))
                        ApplicationArguments.args.Add(argForceLanguage, arg.Substring(parmForceLanguage.Length+1));

                    if (arg.ToLower().StartsWith(parmForceServerURL))
                    {
                        // Add throws on a repeated key, so giving any Add-based flag twice fails
                        // the parse.
                        ApplicationArguments.args.Add(argForceServerURL, arg.Substring(parmForceServerURL.Length));
                    }
                    else if (arg.ToLower().StartsWith(parmHelp))
                    {
                        ApplicationArguments.args.Add(argHelp, string.Empty);
                    }
                    else if (arg.ToLower().StartsWith(parmForceConfig))
                    {
                        ApplicationArguments.args.Add(argForceConfig, arg.Substring(parmForceConfig.Length));
                    }
                    else if (arg.ToLower().StartsWith(parmRemoteConfig))
                    {
                        ApplicationArguments.args.Add(argRemoteConfig, arg.Substring(parmRemoteConfig.Length + 1));
                    }
                    else if (arg.ToLower() == parmQueryConfigFile)
                    {
                        // "-q" must match exactly and overwrites the "N" default through the
                        // indexer, so repeating it does not throw.
                        ApplicationArguments.args[argQueryConfigFile] = "Y";
                    }
                    else if (arg.ToLower().StartsWith(parmUsername))
                    {
                        ApplicationArguments.args.Add(argUsername, arg.Substring(parmUsername.Length + 1));
                    }
                    else if (arg.ToLower().StartsWith(parmPassword))
                    {
                        ApplicationArguments.args.Add(argPassword, arg.Substring(parmPassword.Length + 1));
                    }
                }
            }
        }

        public bool ArgumentExists(string arg)
        {
            return args.ContainsKey(arg);
        }

        public static string GetArgument(string arg)
        {
            // An absent key gives null, which keeps a missing flag apart from "-h", whose value is
            // an empty string.
            if (args.ContainsKey(arg))
                return args[arg];
            else
                return null;
        }

        public static Int32 Count
        {
            get
            {
                if (rawargs == null)
                {
                    return 0;
                }

                // This counts every raw argument, including those without '-' that the parser
                // ignored.
                return rawargs.Length;
            }
        }

        public static string ArgumentString
        {
            get
            {
                if (rawargs == null)
                {
                    return null;
                }

                // Any argument containing a space is wrapped in double quotes, so {"-c:my file",
                // "-q"} becomes "-c:my file" -q.
                string[] returnval = new string[rawargs.Length];

                for (int i = 0; i < rawargs.Length; i++)
                {
                    if (rawargs[i].Contains(" "))
                    {
                        returnval[i] = string.Format("\"{0}\"", rawargs[i]);
                    }
                    else
                    {
                        returnval[i] = rawargs[i];
                    }
                }

                return string.Join(" ", returnval);
            }
        }

        /// <summary>
        /// Null until SetArguments runs, and Count and ArgumentString then report 0 and null.
        /// </summary>
        static string[] rawargs = null;
    }
}
