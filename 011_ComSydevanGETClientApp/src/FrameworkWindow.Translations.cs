/*
 * Loads the translation dictionaries the client uses, plus icon libraries and the trace log used
 * at startup. For UI or business dictionaries it first tries a server page when server
 * translations are enabled, prompting for proxy credentials in a loop when the proxy demands
 * authentication, and falls back to local files when that path does not load. For business
 * dictionaries, each common file is compared with a per-user local copy by the "published" date
 * read from its Dictionary element. The server is then asked whether a newer file exists; a
 * downloaded update is saved to the common path, or to the user path if that save fails, and the
 * chosen file is appended to TranslationDictionary. Trace log setup wires handlers that open a
 * LogWindow on logged errors and show an exception dialog when log access fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Net;

using WeifenLuo.WinFormsUI.Docking;
using System.Collections;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.Utilities;
using Com.Sydevan.Utilities.IO;
using Com.Sydevan.Utilities.DataStructures;

namespace Com.Sydevan.GET.ClientApp
{
    ///
    /// Main window for application framework
    ///
    public sealed partial class FrameworkWindow : Form
    {
        /// <summary>
        /// With ui true this loads the UI dictionary, otherwise the business dictionaries. Server
        /// and file failures are logged and fall through to the file versions, so the method
        /// returns true on every path that reaches the end; only an exception from the fallback UI
        /// file load reaches the caller.
        /// </summary>
        private bool LoadDictionnaries(bool ui)
        {
            string curLangCode = Config.UserSettings.LanguageCode;
            bool translationsLoaded = false;

            // When server translations are disabled, translationsLoaded stays false and the file
            // branch below runs directly.
            if (ClientSettings.EnableServerTranslations)
            {
                Uri transUrl = ClientSettings.TranslationPageUrl(ui, curLangCode);
                TraceLog.Append(Severity.INFO, "Loading translations from server: {0}", transUrl);
                if (transUrl != null)
                {
                    HttpStatusCode code;
                    bool pageExists = Messaging.HtmlPageExists(transUrl, out code);
                    // Only a proxy-authentication status starts the credential prompt; any other
                    // failing status leaves pageExists false and leads to the file fallback.
                    if (!pageExists && code == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        // Each OK applies the entered credentials through ForceProxySettings and
                        // probes the page again, so the dialog keeps reappearing until the page is
                        // reachable or the user cancels.
                        while (!pageExists)
                        {
                            FrameworkDialogs.LoginDialog dialog = new FrameworkDialogs.LoginDialog(ui);
                            if (!ui)
                            {
                                // The dialog title is replaced with the translated proxy message,
                                // formatted with the URL, only for the business load.
                                dialog.Text = string.Format(_T("m_ProxyAuthentication"), transUrl);
                            }
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                ForceProxySettings(dialog.UserName, dialog.Password);
                                pageExists = Messaging.HtmlPageExists(transUrl, out code);
                            }
                            else
                            {
                                pageExists = false;
                                code = HttpStatusCode.NotImplemented; // to pass the check bellow
                                // Leaving the loop this way keeps pageExists false, so the server
                                // branch is skipped and the file versions are loaded.
                                break;
                            }
                        }
                    }
                    if (pageExists)
                    {
                        string contents;
                        Encoding enc;

                        if (Messaging.GetHtmlPageContent(transUrl, null, out contents, out enc))
                        {
                            try
                            {
                                // Path.GetTempFileName returns an absolute path, so Path.Combine
                                // yields that same path, here with its extension changed to xml.
                                string tempFile = Path.Combine(Path.GetTempPath(),
                                                               Path.ChangeExtension(Path.GetTempFileName(), "xml"));
                                // The page text is written as UTF-8 regardless of the encoding
                                // reported by the download; the using block closes the file before
                                // the dictionary reads it.
                                using (TextWriter tw = new StreamWriter(tempFile, false, Encoding.UTF8, 16384))
                                {
                                    tw.Write(contents);
                                }

                                // UI content goes through UIDictionary.Initialize, while business
                                // content is merged into TranslationDictionary with AppendXmlFile.
                                if (ui)
                                {
                                    UIDictionary.Initialize(tempFile);
                                }
                                else
                                {
                                    TranslationDictionary.AppendXmlFile(tempFile);
                                }

                                // The delete comes before the flag is set, so a failing delete
                                // also lands in the catch and triggers the file fallback, even
                                // though the dictionary was already read.
                                File.Delete(tempFile);
                                translationsLoaded = true;
                            }
                            catch (Exception excpt)
                            {
                                TraceLog.Append(Severity.ERROR, "Error happened when loading translation information from server, fallback to file version");
                                TraceLog.Append(Severity.ERROR, excpt);
                                translationsLoaded = false;
                            }
                        }
                        else
                        {
                            TraceLog.Append(Severity.WARNING, "Document content at url {0} cannot be loaded. fallback to file version", transUrl);
                            translationsLoaded = false;
                        }
                    }
                    else
                    {
                        translationsLoaded = false;
                    }
                }
                else
                {
                    // This branch runs when TranslationPageUrl returns null, so the URL in the
                    // message is empty.
                    TraceLog.Append(Severity.WARNING, "Url {0} not found, fallback to file version", transUrl);
                    translationsLoaded = false;
                }
            }

            if (!translationsLoaded)
            {
                // Reached when server translations are disabled or any step of the server load
                // failed.
                TraceLog.Append(Severity.INFO, "Loading {0} dictionaries", ui ? "UI" : "Business");
                if (ui)
                {
                    // An exception from the main UI dictionary propagates to the caller; only the
                    // tooltip merge into TranslationDictionary is guarded, and its failure is just
                    // logged.
                    UIDictionary.Initialize(ClientSettings.GetDictionaryFileName(curLangCode));
                    try
                    {
                        TranslationDictionary.AppendXmlFile(ClientSettings.GetTooltipDictionaryFileName(curLangCode));
                    }
                    catch (Exception)
                    {
                        TraceLog.Append(Severity.WARNING, "Cannot merge UI dictionnary {0}", ClientSettings.GetTooltipDictionaryFileName(curLangCode));
                    }
                }
                else if (Messaging.IsInitialized)
                {
                    // Business dictionaries load only once Messaging is initialized, because
                    // LoadBOTranslations asks the server for updates; otherwise no business
                    // dictionary is loaded here.
                    LoadBOTranslations(curLangCode);
                }
            }
            // These assignments run on every call, for UI and business loads alike, even when no
            // dictionary was loaded.
            TranslationHelper.Translator = UIDictionary.Instance;
            // If there is no BusinessLayer DictionaryClass, use the UIDictionary
            GoComponents.GoElements.GoAggregated.Translator = GoComponents.GoElements.GoAggregated.Translator ?? UIDictionary.Instance;
            GoComponents.GoElements.GoEntityNode.Translator = GoComponents.GoElements.GoEntityNode.Translator ?? UIDictionary.Instance;
            GoComponents.GoElements.GoRelationEdge.Translator = GoComponents.GoElements.GoRelationEdge.Translator ?? UIDictionary.Instance;
            
            // The highlight colour is reset to red on each call of this method.
            GoComponents.GoElements.GoRelationEdge.DefaultLinkHighlightColor = Color.Red;
            
            return true;
        }

        /// <summary>
        /// For each business dictionary file of the language, this picks the common or local copy,
        /// asks the server for a newer version, saves any download, then appends the resulting file
        /// to TranslationDictionary. A failing file is logged and skipped, so later files are still
        /// processed.
        /// </summary>
        private void LoadBOTranslations(string curLangCode)
        {
            string loadedfileMd5 = null;
            string fileDate = null;
            string cfileDate = null;
            int fileCount = 0;
            // updateCount can rise twice for one file only if both saves succeed, which the
            // branches below do not allow, so it counts at most one update per file.
            int updateCount = 0;
            int loadedCount = 0;
            string fileName;
            DateTime internDate, storedDate;
            string cfileName;

            // process files and update as needed
            foreach (string cfName in ClientSettings.GetBODictionaryFileNames(curLangCode))
            {
                // Portable installs use only the common file; other installs may hold a per-user
                // copy that takes precedence when it is newer.
                if (!ClientSettings.IsPortableInstall)
                {
                    fileName = ClientSettings.GetLocalBODictionaryFileName(cfName);
                    if (File.Exists(fileName)) // we have an updated file, check its date if newer to selected
                    {
                        TraceLog.Append(Severity.INFO, "Validating local file {0} against common file {1}", fileName, cfName);
                        cfileDate = GetTranslationFileDate(cfName);
                        // A missing or unparseable date becomes DateTime.MinValue, so a common
                        // file without a usable published date never beats a dated local copy.
                        if (string.IsNullOrEmpty(cfileDate) ||
                            !DateTime.TryParseExact(cfileDate, "yyyy-MM-dd", CultureInfo.InvariantCulture,
                                                   DateTimeStyles.AssumeLocal, out internDate))
                        {
                            TraceLog.Append(Severity.ERROR, "Failed to convert common file date string \"{0}\" to valid date", cfileDate);
                            internDate = DateTime.MinValue;
                        }

                        TraceLog.Append(Severity.DEBUG, "File {0} has internal date {1:yyyy-MM-dd}", cfName, internDate);

                        // verify local file internal date
                        fileDate = GetTranslationFileDate(fileName);
                        if (string.IsNullOrEmpty(fileDate) ||
                            !DateTime.TryParseExact(fileDate, "yyyy-MM-dd", CultureInfo.InvariantCulture,
                                                    DateTimeStyles.AssumeLocal, out storedDate))
                        {
                            TraceLog.Append(Severity.ERROR, "Failed to convert updated file date string \"{0}\" to valid date", fileDate);
                            storedDate = DateTime.MinValue;
                        }

                        TraceLog.Append(Severity.DEBUG, "File {0} has internal date {1:yyyy-MM-dd}", fileName, storedDate);

                        // Ties favour the common file: when both dates are equal, including both
                        // being MinValue, the local copy is deleted and the common file is used.
                        if (internDate >= storedDate)
                        {
                            TraceLog.Append(Severity.WARNING, "Common translation file {0} is more recent than local (udpated) version - removing local version!", cfName);
                            try
                            {
                                File.Delete(fileName);
                                TraceLog.Append(Severity.INFO, "Older translation local file {0} was deleted", fileName);
                            }
                            catch (Exception ex)
                            {
                                TraceLog.Append(Severity.ERROR, ex);
                            }

                            // fileName switches to the common file even if the delete above
                            // failed.
                            fileName = cfName;
                        }
                        else
                        {
                            TraceLog.Append(Severity.WARNING, "Using more recent localfile {0} ({1:yyyy-MM-dd}) instead of common file {2} ({3:yyyy-MM-dd})",
                                            fileName, storedDate, cfName, internDate);
                        }
                    }
                    else
                    {
                        fileName = cfName;
                    }
                }
                else
                {
                    fileName = cfName;
                }

                // The hash and date of the chosen file let the server decide whether an update
                // exists; on true, cfileName receives the server-relative name of the newer file.
                loadedfileMd5 = Util.GetMD5Hash(fileName);
                fileDate = GetTranslationFileDate(fileName);
                
                TraceLog.Append(Severity.DEBUG, "Finding update file for {0} ({1}) ...",
                                fileName, fileDate);
                if (Messaging.TranslationFileUpdateAvailable(Path.GetFileNameWithoutExtension(fileName),
                                                             fileDate, loadedfileMd5, out cfileName))
                {
                    TraceLog.Append(Severity.INFO, "An update has been found for {0} ({1})", fileName, fileDate);
                    // The URL is a plain concatenation, so ServerURL and the returned name must
                    // already fit together without an added separator.
                    string url = ClientSettings.ServerURL + cfileName;
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, the document load below does not fetch external resources.
                    doc.XmlResolver = null;

                    bool res = false;
                    IWebProxy proxy = Messaging.GetWebProxy();
                    try
                    {
                        // The WebClient route is taken only when proxy use is configured and a
                        // proxy object exists; otherwise XmlDocument.Load fetches the URL itself.
                        if (ClientSettings.UseProxy != TriStateEnum.NONE && proxy != null)
                        {
                            // Do not use .NET Framework XmlDocument.Load but WebClient class since WebClient support proxy
                            TraceLog.Append(Severity.WARNING, "Loading XML file {0} through proxy {1}", url, proxy.GetProxy(new Uri(url)));
                            WebClient client = new WebClient();
                            client.Headers.Add("user-agent", Messaging.GetUserAgent()); // This line is optional but recommended
                            client.Proxy = proxy;

                            TraceLog.Append(Severity.DEBUG, "Loading data from file");
                            using (MemoryStream ms = new MemoryStream(client.DownloadData(url)))
                            {
                                using (XmlTextReader x = new XmlTextReader(ms)) // Docs suggested XmlTextReader
                                {
                                    x.XmlResolver = null;
                                    doc.Load(x);
                                    x.Close();
                                    ms.Close();
                                }
                            }
                            res = true;
                        }
                        else
                        {
                            doc.Load(url);
                            res = true;
                        }
                    }
                    catch (Exception excpt)
                    {
                        TraceLog.Append(Severity.ERROR, "Update failure");
                        TraceLog.Append(Severity.ERROR, excpt);
                        // After a download or parse failure res stays false, nothing is saved, and
                        // the file already on disk is still loaded below.
                        this.ManageExceptionDialog(excpt); // generate nice exception with a trace log
                    }
                    if (res)
                    {
                        bool ucfile = false;
                        
                        // save back to change server; at least we know we have the last version available at this time.
                        if (File.Exists(cfName))
                        {
                            if (!IOHelper.CreateBackupFile(cfName, false, "bak"))
                            {
                                TraceLog.Append(Severity.WARNING, "Failed to create backup file for {0}", cfName);
                                TraceLog.Append(Severity.WARNING, IOHelper.LastError);
                            }
                        }

                        try
                        {
                            doc.Save(cfName);
                            ucfile = true;
                            TraceLog.Append(Severity.INFO, "File has been updated to {0}", cfName);
                            updateCount++;
                        }
                        catch (Exception excptLocal)
                        {
                            // Portable installs have no user copy to fall back on, so a failed
                            // common save is an error there and only a warning otherwise.
                            TraceLog.Append(ClientSettings.IsPortableInstall ? Severity.ERROR : Severity.WARNING, 
                                "Update failure");
                            TraceLog.Append(ClientSettings.IsPortableInstall ? Severity.ERROR : Severity.WARNING,
                                excptLocal);
                            // Dont report to end user a failure if only network copy has failed, the client should still work
                        }
                        // save back to userfolder; ok since it is a temporary backup containing latest version
                        if (!ClientSettings.IsPortableInstall)
                        {
                            // If the common save failed, the update is written to the per-user
                            // path so the load step below picks it up; if it succeeded, the user
                            // copy is removed so the newer common file is loaded instead.
                            if (!ucfile)
                            {
                                fileName = ClientSettings.GetLocalBODictionaryFileName(cfName);
                                if (File.Exists(fileName))
                                {
                                    if (!IOHelper.CreateBackupFile(fileName, false, "bak"))
                                    {
                                        TraceLog.Append(Severity.WARNING, "Failed to create backup file for {0}", fileName);
                                        TraceLog.Append(Severity.WARNING, IOHelper.LastError);
                                    }
                                }

                                try
                                {
                                    doc.Save(fileName);
                                    TraceLog.Append(Severity.INFO, "File has been updated to {0}", fileName);
                                    updateCount++;
                                }
                                catch (Exception excptLocal)
                                {
                                    TraceLog.Append(Severity.ERROR, "Update failure");
                                    TraceLog.Append(Severity.ERROR, excptLocal);
                                    this.ManageExceptionDialog(excptLocal); // generate nice exception with a trace log
                                }
                            }
                            else
                            {
                                // Deleting the per-user copy matters because the load step prefers
                                // an existing user file over the common one.
                                fileName = ClientSettings.GetLocalBODictionaryFileName(cfName);
                                try
                                {
                                    if (File.Exists(fileName))
                                    {
                                        File.Delete(fileName);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    TraceLog.Append(Severity.WARNING, "Failed to remove user version after common version was updated: {0}", cfName);
                                    TraceLog.Append(Severity.WARNING, ex);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No update means the file chosen above is loaded unchanged.
                    TraceLog.Append(Severity.DEBUG, "No update for {0} ({1}) available", cfName, fileDate);
                }

                // load the dictionary files
                string curFile = cfName;
                // Example: on a non-portable install where the common save failed but the user
                // save succeeded, the user file exists and is loaded; when no user file exists,
                // the common file is used.
                if (!ClientSettings.IsPortableInstall)
                {
                    // verify if local version available
                    fileName = ClientSettings.GetLocalBODictionaryFileName(cfName);
                    if (File.Exists(fileName))
                    {
                        curFile = fileName;
                    }
                }

                // fileDate here is the date read before any update, so after an update the logged
                // date is the previous one.
                TraceLog.Append(Severity.INFO, "Loading dictionary {0} ({1})", curFile, fileDate);
                
                try
                {
                    TranslationDictionary.AppendXmlFile(curFile);
                    loadedCount++;
                }
                catch (Exception e)
                {
                    TraceLog.Append(Severity.ERROR, e);
                    // continue skips the fileCount increment, so fileCount only counts files that
                    // loaded and always ends equal to loadedCount.
                    continue;
                }
                
                fileCount++;
            }

            TraceLog.Append(Severity.INFO, "{0} files processed, {1} files updated, {2} files loaded", fileCount, updateCount, loadedCount);
        }

        /// <summary>
        /// Returns the "published" attribute of the first Dictionary element when its version
        /// attribute is "1.2". It returns null when the file is missing, the attribute is absent,
        /// the version differs or reading fails, and the MinValue date text when no Dictionary
        /// element exists. Callers parse the result with the yyyy-MM-dd format.
        /// </summary>
        private string GetTranslationFileDate(string localFile)
        {
            TraceLog.Append(Severity.DEBUG, "Read translation file internal date for file {0}", localFile);
            try
            {
                DateTime fileDate;
                FileInfo fi = new FileInfo(localFile);
                if (fi.Exists)
                {
                    // This entry only records file metadata for diagnosis; the read-only flag is
                    // shown as "NoRead" or "WithRead".
                    TraceLog.Append(Severity.DEBUG, "File created on {0:yyyy-MM-dd HH:mm:ss}, updated on {1:yyyy-MM-dd HH:mm:ss}, size {2}, {3}",
                                    fi.CreationTime, fi.LastWriteTime, fi.Length, fi.IsReadOnly ? "NoRead" : "WithRead");
                }
                else
                {
                    TraceLog.Append(Severity.ERROR, "File {0} doesn't exist!", localFile);
                }
                string fileStrDate = null;
                if (fi.Exists)
                {
                    XmlReaderSettings xrSettings = new XmlReaderSettings();
                    // With DTDs prohibited, a document containing a DOCTYPE raises an
                    // XmlException, which the catch below turns into a null result.
                    xrSettings.DtdProcessing = DtdProcessing.Prohibit;
                    xrSettings.ConformanceLevel = ConformanceLevel.Document;
                    xrSettings.IgnoreComments = true;
                    xrSettings.ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.None;
                    XmlReader reader = XmlReader.Create(localFile, xrSettings);
                    // ReadToFollowing stops at the first Dictionary element anywhere in the
                    // document, not only at the root.
                    if (reader.ReadToFollowing("Dictionary"))
                    {
                        if (reader.GetAttribute("version") == "1.2")
                        {
                            fileStrDate = reader.GetAttribute("published");
                        }
                    }
                    else
                    {
                        TraceLog.Append(Severity.WARNING, "File {0} is not to v1.2 format, no published date available, assumin MinValue",
                                        localFile);
                        // MinValue formatted as yyyy-MM-dd parses back to MinValue in the caller,
                        // so such a file loses every date comparison.
                        fileDate = DateTime.MinValue;
                        fileStrDate = fileDate.ToString("yyyy-MM-dd");
                    }
                    reader.Close();
                }

                return fileStrDate;
            }
            catch (XmlException xex)
            {
                // The format indexes are reordered on purpose: argument {1} is the message, {2}
                // the line and {3} the column.
                TraceLog.Append(Severity.ERROR, "Failed to parse translation file \"{0}\", Line {2} Column {3} - Message: {1}",
                                localFile, xex.Message, xex.LineNumber, xex.LinePosition);
                return null;
            }
            catch (Exception ex)
            {
                TraceLog.Append(Severity.ERROR, ex);
                return null;
            }
        }
        
        /// <summary>
        /// Loads every PNG-based image library in the UI "iconlibs" folder and hands them to
        /// BOTableControlEx. If the folder is missing or loading throws, ImageLibraries is left
        /// unchanged.
        /// </summary>
        private void LoadIconLibs()
        {
            // try to load all icon libs
            string iconLibFolder = ClientSettings.GetUISubFolder("iconlibs");
            TraceLog.Append(Severity.INFO, "Trying to load image libraries from {0}", iconLibFolder);
            // check if it exists
            if (!Directory.Exists(iconLibFolder))
            {
                TraceLog.Append(Severity.WARNING, "Cannot find any icon library in {0}", iconLibFolder);
                return;
            }

            // load libraries
            IDictionary<string,ImageList> imgLibs = null;
            try
            {
                imgLibs = UIIconProvider.LoadImageLibs(iconLibFolder, "*.png");
            }
            catch (Exception ex)
            {
                TraceLog.Append(Severity.ERROR, ex);
                return;
            }

            // set it
            foreach (string libName in imgLibs.Keys)
            {
                TraceLog.Append(Severity.DEBUG, "Library {0} loaded ({1} images)",
                                libName, imgLibs[libName].Images.Count);
            }
            BOTableControlEx.ImageLibraries = imgLibs;
        }

        /// <summary>
        /// Configures logging from ClientSettings and writes a startup summary; it returns true on
        /// every path that completes. Enum.Parse throws if LoggedEvents is not a valid Severity
        /// name or number.
        /// </summary>
        private bool InitTraceLog()
        {
            TraceLog.Init(ClientSettings.LoggingPath, null, "Log-", "log");
            if (ClientSettings.EnableLogging)
            {
                TraceLog.Enable((Severity)Enum.Parse(typeof(Severity), ClientSettings.LoggedEvents));
            }
            else
            {
                TraceLog.Disable();
            }
            // Each call adds another subscription to both events, so this method is meant to run
            // once per process.
            TraceLog.LogAccessFailed += new EventHandler<System.UnhandledExceptionEventArgs>(OnLogAccessFailed);

            // in case we need to post to a log control ...
            TraceLog.ErrorHappened += OnLogErrorHappened;

            TraceLog.Append(Severity.INFO, "GET Client v.{0}", Application.ProductVersion);
            TraceLog.Append(Severity.INFO, Properties.Resources._Starting);
            // The startup parameters are packed into one log entry as tab-separated KEY=value
            // pairs.
            StringBuilder sbStartup = new StringBuilder("Startup parameters");
            sbStartup.Append("\tCURDIR=");
            sbStartup.Append(Environment.CurrentDirectory);
            sbStartup.Append("\tCMDL=");
            sbStartup.Append(Environment.CommandLine);
            sbStartup.Append("\tCOMPUTER=");
            sbStartup.Append(Environment.MachineName);
            sbStartup.Append("\tOSVER=");
            sbStartup.Append(Environment.OSVersion);
            sbStartup.Append("\tUSER=");
            sbStartup.Append(Environment.UserName + " on " + Environment.UserDomainName);
            TraceLog.Append(Severity.INFO, sbStartup.ToString());
            TraceLog.Append(Severity.DEBUG, "Application visual styles = {0}", Application.RenderWithVisualStyles);
            TraceLog.Append(Severity.DEBUG, "Application visual style mode = {0}", Application.VisualStyleState);
            TraceLog.Append(Severity.INFO, "Application runs in {0} mode", ClientSettings.IsPortableInstall ? "portable" : "windows");

            // User and common paths are logged only for non-portable installs, where per-user
            // files exist.
            if (!ClientSettings.IsPortableInstall)
            {
                TraceLog.Append(Severity.INFO, "LocalAppPath={0}", ClientSettings.UserConfigurationPath);
                TraceLog.Append(Severity.INFO, "CommonAppPath={0}", ClientSettings.CommonAppPath);
            }

            return true;
        }

        /// <summary>
        /// Forwards a logged error to a LogWindow, reusing the first one found or creating one
        /// docked as a document in frameworkDockPanel.
        /// </summary>
        void OnLogErrorHappened(object sender, LogEventArgs e)
        {
            IList<LogWindow> lw = WinLister.FindForm<LogWindow>();
            LogWindow log;
            if (lw == null || lw.Count == 0)
            {
                log = new LogWindow();
                log.Show(frameworkDockPanel, DockState.Document);
            }
            else
            {
                log = lw[0];
                // An existing window is shown again so the error is visible even if it had been
                // hidden.
                log.Show();
            }

            log.LogEventHappend(this, e);
        }

        private void OnLogAccessFailed(object sender, System.UnhandledExceptionEventArgs e)
        {
            // The as cast yields null when ExceptionObject is not an Exception, and that null is
            // passed on to ManageExceptionDialog.
            ManageExceptionDialog(e.ExceptionObject as Exception);
        }
    }
}
