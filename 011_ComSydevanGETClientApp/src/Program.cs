/*
 * Starts the WinForms client and turns unhandled exceptions into translated message boxes. Main
 * sets up a comma-decimal number format, stores the command-line arguments, and either shows the
 * help text or hooks two global exception handlers and runs the FrameworkWindow. Both handlers log
 * the exception, then pass it to ProcessKnownExceptions. That method picks a message per exception
 * type and returns true when the exception counts as handled. When it returns false, the generic
 * ErrorDialog is shown, and choosing Abort disconnects messaging and exits, as ForceExit also
 * does. The main window in _mainWnd is shared state used by the exit paths.
 */
using System;
using System.Data.SqlClient;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Security.Authentication;
using System.ComponentModel;
using System.Security.Cryptography;
using Com.Sydevan.GET.BusinessLayer.CaseManagement;
using Com.Sydevan.GET.ClientApp.ECAS.v2;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.Utilities;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.ClientApp
{
    internal static class Program
    {
        #region Fields

        /// <summary>
        /// Window passed to Application.Run; the exit paths set its BypassCloseDialog before
        /// exiting.
        /// </summary>
        private static FrameworkWindow _mainWnd;
        /// <summary>
        /// Backing field for FnRights; it is null until the setter is called.
        /// </summary>
        private static FunctionRights<EUFunctionsEnum> fnrights;
		/**
		 * return true if the exception was known (and managed)
		 * 		false if it wasn't
		 */
		public static Boolean ProcessKnownExceptions(Exception ex)
		{
			// The first two checks swallow NullReferenceExceptions raised inside the Telerik grid.
			// They return true without showing anything, so the user never sees them. This check
			// matches on the throwing method's declaring type prefix and method name.
			if (ex is System.NullReferenceException
				&& ex.TargetSite != null && ex.TargetSite.DeclaringType.FullName.StartsWith("Telerik.WinControls.UI.GridDataCellElement")
				&& ex.TargetSite.Name == "ShowContextMenu")
			{
				//ignore telerik bug:
				//	"ShowContextMenu"
				//	"Telerik.WinControls.UI.GridDataCellElement"
				return true;
			}
			// Broader match: any NullReferenceException whose Source mentions the Telerik grid
			// assembly is also ignored.
			if (ex is System.NullReferenceException
				&& ex.Source.Contains("Telerik.WinControls.GridView"))
			{
				//ignore telerik bug
				return true;
			}


			//if the exception is of a particular type and contains an known
			//exception as an innerException, (p)replace ex by this inner exception
			if (ex is MessagingException ||
				ex is BusinessLayerException)
			{
				// Messaging and business-layer wrappers are replaced by their root exception, so
				// the type tests below see the underlying cause, such as a SqlException or
				// SocketException.
				ex = Util.GetRootException(ex, false);
			}

			#region CaseManagementException:
			// This branch has no return, so control reaches the final return false and the caller
			// still treats the exception as unknown after this box is shown.
			if (ex is CaseManagementException)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine(TranslationDictionary.TranslateKey("m_CaseMgtErrorMessage"));
				if (!string.IsNullOrEmpty(ex.Message))
				{
					sb.AppendLine();
					// The translated text is a format string whose {0} receives the server's
					// message; it is only appended when that message is non-empty.
					sb.AppendFormat(TranslationDictionary.TranslateKey("m_ServerErrorMessage"), ex.Message);
				}
				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_CaseMgtErrorTitle"),
					sb.ToString(),
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
			}
			#endregion
			#region MessagingTransferException
			else if (ex is MessagingTransferException)
			{
				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_TransferErrorTitle"),
					TranslationDictionary.TranslateKey("m_TransferErrorMessage"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return true;
			}
			#endregion
			#region SQL rexception
			//SQL exceptions
			else if (ex is SqlException)
			{
				SqlException sqlEx = ex as SqlException;
				// Only the first SqlError is inspected. State 0 with Number -2 gives the timeout
				// text. Every other combination shows the generic SQL message with the error's own
				// text.
				SqlError error = sqlEx.Errors[0];
				if (error.State == 0)
				{
					//error concerning the database
					switch (error.Number)
					{
						case -2:
							//Timeout Expired
							GETMessageBox.Show(
								TranslationDictionary.TranslateKey("m_SqlError_Title"),
								TranslationDictionary.TranslateKey("m_SqlTimeOut_Message"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);

							break;
						default:
							GETMessageBox.Show(
								TranslationDictionary.TranslateKey("m_SqlError_Title"),
								string.Format(TranslationDictionary.TranslateKey("m_SqlGenericError_Message"), error.Message),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
							break;
					}
				}
				else
				{
					//error concerning the client/requester
					GETMessageBox.Show(
						TranslationDictionary.TranslateKey("m_SqlError_Title"),
						string.Format(TranslationDictionary.TranslateKey("m_SqlGenericError_Message"), error.Message),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
				return true;
			}
			#endregion
			#region MessagingConnectionException
			else if (ex is MessagingConnectionException)
			{
				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_ConnectionErrorTitle"),
					TranslationDictionary.TranslateKey("m_ConnectionErrorMessage"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return true;
			}
			#endregion
			#region ECAS exceptions
			else if (ex is EcasTicketValidationException)
			{
				EcasTicketValidationException ecas = ex as EcasTicketValidationException;
				string code = ecas.ErrorCode;
				string newmsg = ecas.Message;

				StringBuilder sb = new StringBuilder();
				// The ErrorCode is passed to TranslateKey alongside the key pattern, so each ECAS
				// code can carry its own translated text; the ticket message is appended only when
				// non-empty.
				sb.AppendLine(TranslationDictionary.TranslateKey("m_EcasError_{0}", code));
				if (!string.IsNullOrEmpty(newmsg))
				{
					sb.AppendLine();
					sb.AppendFormat(TranslationDictionary.TranslateKey("m_EcasMessage"), newmsg);
				}

				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_EcasErrorTitle"),
					sb.ToString(),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return true;
			}
			#endregion
			#region WebException (also known as "HttpException")
			//appears when remoting
			else if (ex is WebException)
			{
				// Every WebException counts as handled; ProcessWebException picks the text.
				ProcessWebException(ex as WebException);
				return true;
			}
			#endregion
			#region SocketException
			//Appears when: 
			//  - no security layer can be open
			//  - proxy not found
			else if (ex is SocketException)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine(TranslationDictionary.TranslateKey("m_ex_Socket"));
				sb.AppendLine();
				// The socket error code is inserted through the m_ex_ErrorCode format string,
				// followed by the raw message and a retry hint.
				sb.AppendLine(string.Format(TranslationDictionary.TranslateKey("m_ex_ErrorCode"), ((SocketException)ex).ErrorCode));
				sb.AppendLine();
				sb.AppendLine(ex.Message);
				sb.AppendLine();
				sb.Append(TranslationDictionary.TranslateKey("m_ex_RetryMessage"));

				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
					sb.ToString(),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return true;
			}
			#endregion
			#region SettingsException
			//Appears when: 
			//  - the XML configuration files don't exist (some others don't either)
			//  - Configuration file has invalid XML
			else if (ex is SettingsException)
			{
				// Settings errors are treated as handled without any dialog. Both global handlers
				// have already written them to TraceLog.
				return true;
			}
			#endregion
			#region SoapException
			//Appears when: 
			//  - Internal server error
			else if (ex is SoapException)
			{
				SoapException se = ex as SoapException;
				// Fault codes are compared as qualified names. Server faults get detailed parsing,
				// while the other three standard codes get short fixed texts. Any other code shows
				// nothing but still returns true.
				if (se.Code == SoapException.ServerFaultCode)
				{
					ProcessSoapServerException(se);
				}
				else if (se.Code == SoapException.ClientFaultCode)
				{
					GETMessageBox.Show(
										TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
										"Client error",
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning);
				}
				else if (se.Code == SoapException.VersionMismatchFaultCode)
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendLine("Invalid namespace or SOAP envelope!");
					sb.AppendLine(se.Message);
					GETMessageBox.Show(
										TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
										sb.ToString(),
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning);
				}
				else if (se.Code == SoapException.MustUnderstandFaultCode)
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendLine("Failure reading SOAP envelope (must understand)!");
					sb.AppendLine(se.Message);
					GETMessageBox.Show(
										TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
										sb.ToString(),
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning);
				}
				return true;
			}
			#endregion
			#region invalidoperation
			else if (ex is InvalidOperationException)
			{
				// The root of the InvalidOperationException is run back through this method. If
				// that call handles it, its own message is shown. If not, a combined message is
				// built. When the root is null, nothing is shown and true is still returned.
				Exception rootException = Util.GetRootException(ex, true);

				if (rootException != null)
				{
					if (!Program.ProcessKnownExceptions(rootException))
					{
						string rootEx = "<none>";
						if (rootException != null)
						{
							rootEx = rootException.Message;
						}
						// Format arguments: {0} is the root exception's type name, {1} the outer
						// message, {2} the root message.
						string msgTxt = string.Format(
							TranslationDictionary.TranslateKey("m_InvalidOperationException"),
							rootException.GetType().Name, ex.Message, rootEx);

						GETMessageBox.Show(
							TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
							msgTxt,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
					}
				}

				return true;
			}
			#endregion
			#region Authentication
			else if (ex is AuthenticationException)
			{
				// Yes restarts the application through ForceExit(restart: true). No leaves the
				// application running, and the exception still counts as handled.
				DialogResult dr = GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
					TranslationDictionary.TranslateKey("m_AuthenticationException"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Error);


				if (dr == DialogResult.Yes)
				{
					TraceLog.Append(Severity.Information, "Application restart asked by user");

					ForceExit(restart: true);

				}
				return true;
			}
			#endregion
			#region UnauthorizedAccess
			else if (ex is UnauthorizedAccessException)
			{
				DialogResult dr = GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
					string.Format(TranslationDictionary.TranslateKey("m_UnauthorizedAccessException"), ex.Message),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return true;
			}
			#endregion
			#region Disposed Object
			else if (ex is ObjectDisposedException)
			{
				ObjectDisposedException oe = (ex as ObjectDisposedException);
				// Disposed-object errors are only logged, never shown to the user.
				TraceLog.Append(Severity.Error, "Object {0} was disposed when calling function", oe.ObjectName);
				return true;
			}
			#endregion
			#region Io exception
			else if (ex is IOException)
			{
				IOException ioe = ex as IOException;
				DialogResult dr = GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_FileAccessErrorTitle"),
					string.Format(TranslationDictionary.TranslateKey("m_FileAccessException"), ioe.Message),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return true;
			}
			#endregion
			#region DataLayerException
			else if (ex is DataLayerException)
			{
				string msg = ex.Message;
				// For any code other than Default, the server message is replaced by a translation
				// whose key is built from the enum member's name. That text is then wrapped in the
				// generic SQL message.
				if ((ex as DataLayerException).ErrorCode != DataLayerErrorCode.Default)
				{
					DataLayerErrorCode code = (ex as DataLayerException).ErrorCode;
					string errorKey = string.Format("m_DataLayerEx_{0}", code);
					msg = TranslationDictionary.TranslateKey(errorKey);
				}
				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_SqlError_Title"),
					string.Format(TranslationDictionary.TranslateKey("m_SqlGenericError_Message"), msg),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return true;
			}
			#endregion
			#region DataQueryException
			else if (ex is DataQueryException)
			{
				string msg = ex.Message;
				// Only non-Default codes are handled here, formatting the translation with the
				// failing Expression. A Default code falls through to return false, so the generic
				// error dialog appears.
				if ((ex as DataQueryException).ErrorCode != DataQueryErrorCode.Default)
				{
					DataQueryErrorCode code = (ex as DataQueryException).ErrorCode;
					string errorKey = string.Format("m_DataQueryEx_{0}", code);
					msg = string.Format(TranslationDictionary.TranslateKey(errorKey), (ex as DataQueryException).Expression);
					GETMessageBox.Show(
						TranslationDictionary.TranslateKey("m_SqlError_Title"),
						msg,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return true;
				}
			}
			#endregion
			#region XmlException
			else if (ex is XmlException)
			{
				XmlException xe = ex as XmlException;
				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_XmlError_Title"),
					string.Format(TranslationDictionary.TranslateKey("m_XmlGenericError_Message"), xe.Message),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return true;
			}
			#endregion
			#region Win32 Exception
			else if (ex is Win32Exception)
			{
				Win32Exception w32e = ex as Win32Exception;
				string msg = null;
				// Known native codes get a translated message with the exception text as its
				// format argument. Unknown codes are logged and fall through to return false.
				if (TryGetWin32ErrorMessage(w32e.NativeErrorCode, out msg, w32e.Message))
				{
					GETMessageBox.Show(
						TranslationDictionary.TranslateKey("m_Win32ErrorTitle"),
						msg,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return true;
				}
				else
				{
					// x8 writes the codes as eight hex digits, so a NativeErrorCode of 5 logs as
					// 00000005.
					TraceLog.Append(Severity.Warning, "Win32Exception Code=[{0:x8}] NativeCode=[{1:x8}] Message={2}", w32e.ErrorCode, w32e.NativeErrorCode, w32e.Message);
				}
			}
			#endregion
			// Reached for unmatched types, CaseManagementException, Default-coded
			// DataQueryException and unmapped Win32 codes; the caller then shows ErrorDialog.
			return false;
		}
		/// <summary>
		/// Maps a few native Win32 codes to translation keys. The parms are forwarded to
		/// string.Format, so the translated text may use {0} for the exception message. Codes 111
		/// and 206 share one message. Any other code yields false and a null message.
		/// </summary>
		private static bool TryGetWin32ErrorMessage(int w32NativeCode, out string message, params object[] parms)
		{
			switch (w32NativeCode)
			{
				case 14://The application can't run because there is not enough free memory.
					message = string.Format(TranslationDictionary.TranslateKey("m_w32e_OutOfMemory"), parms);
					return true;

				case 111://The filename is too long
				case 206://The filename is too long
					message = string.Format(TranslationDictionary.TranslateKey("m_w32e_FileNameTooLong"), parms);
					return true;
				case 1155://No application is associated with the specified file for this operation.
					message = string.Format(TranslationDictionary.TranslateKey("m_w32e_NoAssociatedApplication"), parms);
					return true;
				default:
					message = null;
					return false;
			}
		}
		/// <summary>
		/// Server faults that mention DataLayerSqlException get a message keyed by the SQL code
		/// found in the fault text. For "...[Code=-2; State=0]..." the substring up to the next
		/// semicolon is "[Code=-2", which gives code "-2" and key "m_ex_sql-2". Any other server
		/// fault shows the raw message.
		/// </summary>
		private static void ProcessSoapServerException(SoapException ex)
		{
			string msg = ex.Message;
			bool showRetry = true;
			#region [Code=-2;
			//[Code=-2; State=0] Timeout expired
			if (msg.Contains("DataLayerSqlException"))
			{
				int i = msg.IndexOf("[Code=");
				int j = msg.IndexOf(";", i);
				string tmp = msg.Substring(i, j - i);
				// Removing "]" as well covers text where the bracket closes before any semicolon.
				string codeAsString = tmp.Replace("[Code=", "").Replace("]", "");

				showRetry = false;
				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
					TranslationDictionary.TranslateKey(string.Format("m_ex_sql{0}", codeAsString)),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			#endregion
			// showRetry is cleared only after the SQL-specific box, so exactly one box is shown
			// per fault.
			if (showRetry)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("Server error occured!");
				sb.AppendLine(ex.Message);
				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
					sb.ToString(),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// If an HTTP response exists, the text is translated from the status name, for example
		/// "m_http_NotFound", and then filled from the response. Without a response, as on
		/// connection failures, the transport status, the raw message and a retry hint are shown
		/// instead.
		/// </summary>
		private static void ProcessWebException(WebException ex)
		{
			HttpWebResponse hwr = ex.Response as HttpWebResponse;
			if (hwr != null)
			{
				HttpStatusCode code = hwr.StatusCode;
				// Despite its name, msgKey holds translated text. For the statuses below, that
				// text is a format string.
				string msgKey = TranslationDictionary.TranslateKey(string.Format("m_http_{0}", code));
				switch (code)
				{
					case HttpStatusCode.NotFound:
						// A 404 fills {0} with the requested URI. Statuses not listed in the
						// switch use the translated text unchanged.
						msgKey = string.Format(msgKey, hwr.ResponseUri);
						break;
					case HttpStatusCode.ProxyAuthenticationRequired:
						msgKey = string.Format(msgKey, hwr.Headers[HttpResponseHeader.ProxyAuthenticate]);
						break;
					case HttpStatusCode.UseProxy:
						msgKey = string.Format(msgKey, hwr.Headers[HttpResponseHeader.Location]);
						break;
					case HttpStatusCode.InternalServerError:
					case HttpStatusCode.BadGateway:
					case HttpStatusCode.ServiceUnavailable:
					case HttpStatusCode.GatewayTimeout:
					case HttpStatusCode.NotImplemented:
						// Server-side 5xx statuses name the responding server taken from the
						// Server header.
						msgKey = string.Format(msgKey, hwr.Server);
						break;
				}
				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
					msgKey,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
			else
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine(TranslationDictionary.TranslateKey("m_WebException"));
				sb.AppendLine();
				sb.AppendLine(string.Format("{0}: {1}",
					"STA", TranslationDictionary.TranslateKey(string.Format("m_WebEx_{0}", ex.Status))));
				sb.AppendLine(string.Format("{0}: {1}", "MSG", ex.Message));
				sb.AppendLine();
				sb.Append(TranslationDictionary.TranslateKey("m_ex_RetryMessage"));

				GETMessageBox.Show(
					TranslationDictionary.TranslateKey("m_KnownExceptionTitle"),
					sb.ToString(),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}

		}
		#endregion Fields

		#region Properties

		/// <summary>
		/// Set once in Main and shared with GoEntityNode for number formatting.
		/// </summary>
		public static NumberFormatInfo NumberFormat { get; set; }
        /// <summary>
        /// Builds a new rights object on every read, so changing the returned object never affects
        /// later reads or FnRights.
        /// </summary>
        public static FunctionRights<EUFunctionsEnum> DefaultRights
        {
            get
            {
                FunctionRights<EUFunctionsEnum> rights = new FunctionRights<EUFunctionsEnum>();
                rights.SetRight(EUFunctionsEnum.CaseManagement, true);
                rights.SetRight(EUFunctionsEnum.Alerts, true);
                rights.SetRight(EUFunctionsEnum.ExtendedSearch, false);
                rights.SetRight(EUFunctionsEnum.RemoveAlerts, true);
                rights.SetRight(EUFunctionsEnum.WorkingSets, false);
                rights.SetRight(EUFunctionsEnum.ModifyDatabase, false);
                rights.SetRight(EUFunctionsEnum.Rules, false);
                rights.SetRight(EUFunctionsEnum.ExpertRules, false);
                rights.SetRight(EUFunctionsEnum.PrivateVintage, true);
                rights.SetRight(EUFunctionsEnum.Threads, true);
                rights.SetRight(EUFunctionsEnum.ExcludeEntity, true);
                rights.SetRight(EUFunctionsEnum.ExportSearchResults, true);
                rights.SetRight(EUFunctionsEnum.DatabaseRefresh, true);
                return rights;
            }
        }

        public static FunctionRights<EUFunctionsEnum> FnRights
        {
            get { return Program.fnrights; }
            set { Program.fnrights = value; }
        }

        /// <summary>
        /// Read-only. It stays null until Main passes the new window to Application.Run.
        /// </summary>
        public static FrameworkWindow MainWindow
        {
            get { return Program._mainWnd; }
        }
        #endregion Properties

        #region Entry point
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {          
            // The invariant culture's NumberFormatInfo is read-only, so it is cloned before its
            // separators are changed. With these settings, 1234.5 formatted as "N1" gives
            // "1.234,5".
            NumberFormat = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            NumberFormat.NumberDecimalSeparator = ",";
            NumberFormat.NumberGroupSeparator = ".";
            GoEntityNode.NumberFormat = NumberFormat;
            // Arguments are stored first because the Help lookup reads them. Help is checked
            // before any handler is registered or any window is created.
            ApplicationArguments.SetArguments(args);

            if (ApplicationArguments.GetArgument("Help") != null)
            {
                ShowCommandlineHelp();
                Application.Exit();
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // ThreadException catches exceptions on the UI message loop. UnhandledException
            // catches those from other threads. Both must be attached before Run starts the loop.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // The assignment runs before Run starts, so handlers reached from the message loop can
            // use _mainWnd.
            Application.Run(_mainWnd = new FrameworkWindow());
        }
        #endregion Entry point

        #region private methods

        /// <summary>
        /// Uses a plain MessageBox because no main window exists yet. The caption is the version
        /// line, captured before the option list is appended.
        /// </summary>
        private static void ShowCommandlineHelp()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("GET Client Application v." + Application.ProductVersion.ToString());
            string title = sb.ToString();
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine("-h\tThis help");
            sb.AppendLine("-s:<url>\tForce server URL");
            sb.AppendLine("-c:<file>\tForce config file");
            sb.AppendLine("-r:<url>\tUses remote client configuration file");
            sb.AppendLine("-fl:<lang>\tForces specific language at startup");
            sb.AppendLine("-q\tQueries the configuration file at startup");
			sb.AppendLine();
			sb.AppendLine("The -c argument must be used with a simple file name without path.");
			sb.AppendLine("That file must be present in the application  directory.");
			sb.AppendLine("If the file does not exist, the application will load its default configuration file.");

			Util.Beep(MessageBeepType.Information);
            MessageBox.Show(owner:null, text:sb.ToString(), caption:title);
        }
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Logging comes before classification, so every exception is traced, including those
            // handled silently.
            TraceLog.Append(Severity.Error, e.ExceptionObject as Exception);
            if (Program.ProcessKnownExceptions((Exception)e.ExceptionObject))
            {
                TraceLog.Append(Severity.Debug, "Known exception occured!");
                TraceLog.Append(Severity.Debug, e.ExceptionObject as Exception);
                return;
            }

            // Abort repeats ForceExit's non-restart steps inline. Any other choice lets the
            // process continue to the runtime's own unhandled-exception behaviour.
            if (ErrorDialog.ShowException(owner: null, e: (Exception)e.ExceptionObject, severity: Severity.Error) == DialogResult.Abort
                )
            {
                _mainWnd.BypassCloseDialog = true;
                if (Messaging.UserConnected)
                {
                    Messaging.Disconnect();
                }
                Application.Exit();
            }
        }
        /// <summary>
        /// UI-thread exceptions leave the application running unless the user picks Abort in the
        /// generic dialog.
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            TraceLog.Append(Severity.Error, e.Exception);
            if (Program.ProcessKnownExceptions(e.Exception))
            {
                return;
            }
            if ( ErrorDialog.ShowException(owner:null, e:e.Exception, severity:Severity.Error) == DialogResult.Abort)
            {
                ForceExit(restart: false);
            }
        }

        /// <summary>
        /// Shared exit path. It sets the window's bypass flag and disconnects messaging when a user
        /// is connected. Only then does it either restart or exit the application.
        /// </summary>
        private static void ForceExit(bool restart = false)
        {
            _mainWnd.BypassCloseDialog = true;
            //if Communications are eanbled we wwant to disconnect before leaving the program
            if (Messaging.UserConnected)
            {
                Messaging.Disconnect();
            }

            if (restart)
            {
                TraceLog.Append(Severity.Information, "Forcing application restart");
                Application.Restart();
            }
            else
            {
                Application.Exit();
            }
        }
        #endregion
    }
}
