/*
 * Writes trace entries as rows in a SQL Server table through ADO.NET, using one connection per
 * entry. Append opens a connection and has GenerateInsertStatement build a parameterised INSERT
 * from the table and four column names given to the constructor. It then executes the INSERT and
 * reports any exception, or a row count other than one, through ErrorHappened instead of throwing.
 * Column names pass through Field so they end up bracket-quoted, while severity, method and
 * message travel as command parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Com.Sydevan.GET.AdminLayer {
    /// <summary>
    /// This class implements the ITrace log with a log placed in a SQL table
    /// </summary>
    public class DatabaseLog : ITraceLog {
        #region Private Members

        private bool enabled;
        private string appName;

        private string cnxString;
        private string logTable;

        private Severity sevFilter = Severity.WarningsAndErrors;

        private string dateField;
        private string sevField;
        private string fnField;
        private string msgField;

        #endregion

        #region Constructor

        /// <summary>
        /// Names are stored as given and not checked here, so a null column name only fails later
        /// inside Field during Append, where the exception is caught and reported through
        /// ErrorHappened.
        /// </summary>
        public DatabaseLog(string cnxString, string logTable, string dateField, string sevField, string fnField, string msgField)
        {
            this.cnxString = cnxString;
            this.dateField = dateField;
            this.sevField = sevField;
            this.fnField = fnField;
            this.msgField = msgField;

            this.logTable = logTable;

        }

        #endregion

        #region Public Methods

        public void Enable() {
            enabled = true;
        }

        public void Enable(Severity sevFilter) {
            this.sevFilter = sevFilter;
            enabled = true;
        }

        public void Disable() {
            enabled = false;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Flags whether the log is currently enabled
        /// </summary>
        public bool Enabled {
            get { return enabled; }
        }

        /// <summary>
        /// Allow to set which errors or messages shall pass into the log
        /// </summary>
        public Severity SeverityFilter {
            get { return sevFilter; }
            set { sevFilter = value; }
        }

        /// <summary>
        /// Establishes the name of the application.
        /// </summary>
        public string ApplicationName {
            get { return appName; }
            set { appName = value; }
        }

        public event EventHandler<LogEventArgs> ErrorHappened;

        #endregion

        #region Public Methods

        /// <summary>
        /// Tries to retrieve the current log inmediately from its persistent storage or cache
        /// </summary>
        /// <returns>Returns the complete text of the current log. This call can cause a significant delay and may fail
        /// (returning null) if the storage is not accessible</returns>
        public string GetCurrentLog() {
            return null;
        }

        public void Append(Severity severity, string method, string message) {
            try {
                // A new connection is opened and disposed for every entry, so no connection state
                // is kept between calls.
                using (IDbConnection cnx = new SqlConnection(cnxString))
                {
                    cnx.Open();
                    using (IDbCommand cmd = cnx.CreateCommand())
                    {
                        GenerateInsertStatement(cmd, severity, method, message);

                        int rows = cmd.ExecuteNonQuery();

                        // The INSERT has a single VALUES row, so any count other than one is
                        // reported with a null Error, since no exception exists in that case.
                        if (rows != 1 && ErrorHappened != null)
                        {
                            // LogLocation receives the connection string, not a file path, and
                            // both reports from this class pass false for AlternateLog.
                            ErrorHappened(this, new LogEventArgs(null, message, severity, cnxString, false));
                        }
                    }
                    cnx.Close();
                    cnx.Dispose();
                }
            } catch (Exception ex) {
                // Failures while opening, building or executing all land here, and with no
                // subscriber the entry is lost without any signal.
                if (ErrorHappened != null)
                    ErrorHappened(this, new LogEventArgs(ex, message, severity, cnxString, false));
            }
        }

        #endregion

        #region Private Methods

        private void GenerateInsertStatement(IDbCommand cmd, Severity severity, string method, string message) {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("INSERT INTO [{0}] (", logTable);

            sb.Append(string.Join(",", new string[] {   Field(dateField),
                                                        Field(sevField),
                                                        Field(fnField),
                                                        Field(msgField)} ));

            // The date column is filled by the server's getdate() rather than a parameter, so rows
            // carry the database server's clock. With table Log and columns D,S,F,M the text
            // becomes INSERT INTO [Log] ([D],[S],[F],[M]) VALUES
            // (getdate(),@severity,@method,@message).
            sb.Append(") VALUES (getdate(),");
            // Severity is stored as its enum name via ToString. Each SqlParam call both adds the
            // parameter to cmd and returns its name for the SQL text.
            sb.Append(string.Join(",", new string[] {   SqlParam(cmd, "@severity", severity.ToString()),
                                                        SqlParam(cmd, "@method", method),
                                                        SqlParam(cmd, "@message", message)} ));
            sb.Append(")");

            cmd.CommandText = sb.ToString();
        }

        private string SqlParam(IDbCommand cmd, string name, string value) {
            IDbDataParameter prm = cmd.CreateParameter();
            prm.ParameterName = name;
            // A null method or message is sent as DBNull so the column receives SQL NULL.
            prm.Value = (object)value ?? DBNull.Value;
            cmd.Parameters.Add(prm);
            return name;
        }

        private string Field(string p) {
            // A name already wrapped, such as [Msg], is kept, while Msg becomes [Msg]. A name with
            // only one bracket, like [Msg, is wrapped again.
            if (p.StartsWith("[") && p.EndsWith("]"))
                return p;
            return string.Format("[{0}]", p);
        }

        #endregion


    }
}
