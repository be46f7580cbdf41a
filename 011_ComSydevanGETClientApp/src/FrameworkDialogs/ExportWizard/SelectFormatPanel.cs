/*
 * Runs one step of an export wizard, in which the user picks an export format, a report type and a
 * target file and edits the exporter's parameters. The host must call InitializeData with an
 * ExportData first: it registers the built-in exporters and any plugin exporters on that shared
 * object. Load then lists the formats, and choosing one stores its id in the data, fills the type
 * list and binds the exporter's parameters to a property grid built in code. Browse stores the
 * file name, and Next checks every choice before it raises OperationDone.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Com.BelroNex;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Export;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Wizard;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ExportLayer;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.ExportWizard {
	public partial class SelectFormatPanel : GETUserControl, IWizardPanel {
        private ExportData data;
        private IWizardPanel previous;
        private RadPropertyGrid rpGrid;
        
        #region Constructor & Destructor and Designer generated code

		/// <summary>
		/// InitializeComponent must run first, because SubstituteRadPropertyGrid puts its grid into
		/// pgPanel, which the designer code creates.
		/// </summary>
		public SelectFormatPanel() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            SubstituteRadPropertyGrid();

			Translate();

            // Scaling is applied last, once the grid is in place and the texts are translated,
            // using the same 96 DPI base and Dpi mode that the designer code sets.
            FormScaleHelper.ApplyScale(this, new System.Drawing.SizeF(96F, 96F), System.Windows.Forms.AutoScaleMode.Dpi);
        }

        /// <summary>
        /// Builds the property grid in code with grouping, filtering, sorting and context menus
        /// turned off, and attaches the handlers that translate labels and restrict char editing.
        /// </summary>
        private void SubstituteRadPropertyGrid() {
            rpGrid = new Telerik.WinControls.UI.RadPropertyGrid();
            //
            // rpGrid
            //
            rpGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            rpGrid.AllowDrop = false;
            rpGrid.AutoExpandGroups = true;
            rpGrid.EnableCustomGrouping = false;
            rpGrid.EnableFiltering = false;
            rpGrid.EnableGrouping = false;
            rpGrid.EnableSorting = false;
            rpGrid.Name = "rpGrid";
            rpGrid.PropertySort = System.Windows.Forms.PropertySort.CategorizedAlphabetical;
            rpGrid.RadContextMenu = null;
            rpGrid.ContextMenu = null;
            rpGrid.HelpBarHeight = 45F;
            rpGrid.HelpVisible = true;
            rpGrid.CreateItemElement += new Telerik.WinControls.UI.CreatePropertyGridItemElementEventHandler(this.rpGrid_CreateItemElement);
            rpGrid.BackColor = System.Drawing.Color.White;
            rpGrid.Margin = new System.Windows.Forms.Padding(0);
            rpGrid.PropertyValidating += new Telerik.WinControls.UI.PropertyValidatingEventHandler(this.rpGrid_PropertyValidating);
            rpGrid.PropertyValueChanging += new Telerik.WinControls.UI.PropertyGridItemValueChangingEventHandler(this.rpGrid_PropertyValueChanging);
            rpGrid.EditorInitialized += new Telerik.WinControls.UI.PropertyGridItemEditorInitializedEventHandler(this.rpGrid_EditorInitialized);
            
            // Replaces whatever pgPanel holds with the grid. Padding is set to zero so the filled
            // grid reaches the panel edges, in place of the designer's 8-pixel padding.
            pgPanel.Controls.Clear();
            pgPanel.Controls.Add(rpGrid);
            pgPanel.Padding = new System.Windows.Forms.Padding(0);
        }

        /// <summary>
        /// Cancels a change that would set a char property to the NUL character (char 0), so the
        /// previous value stays.
        /// </summary>
        void rpGrid_PropertyValueChanging(object sender, Telerik.WinControls.UI.PropertyGridItemValueChangingEventArgs e) {
            Telerik.WinControls.UI.PropertyGridItem item = e.Item as Telerik.WinControls.UI.PropertyGridItem;
            if(item != null) {
                if(item.PropertyType == typeof(char) && (char)e.NewValue == (char)0)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// For char properties the text editor is limited to a single line of one character. Return
        /// does not add a new line.
        /// </summary>
        void rpGrid_EditorInitialized(object sender, Telerik.WinControls.UI.PropertyGridItemEditorInitializedEventArgs e) {
            string propertyName = e.Item.Name;
            if((e.Item as Telerik.WinControls.UI.PropertyGridItem).PropertyType == typeof(char)) {
                Telerik.WinControls.UI.PropertyGridTextBoxEditor editor = e.Editor as Telerik.WinControls.UI.PropertyGridTextBoxEditor;
                if(editor != null) {
                    editor.AcceptsReturn = false;
                    editor.AcceptsTab = true;
                    editor.Multiline = false;
                    editor.MaxLength = 1;
                }
            }
        }

        /// <summary>
        /// Looks up the edited property by name on the grid's selected object. If a char property
        /// would receive an empty string, only the item's ErrorMessage is set; e.Cancel is not set
        /// here.
        /// </summary>
        void rpGrid_PropertyValidating(object sender, Telerik.WinControls.UI.PropertyValidatingEventArgs e) {
            string propertyName = e.Item.Name;
            object target = e.PropertyGridElement.SelectedObject;
            Type type = target.GetType();
            System.Reflection.PropertyInfo property = type.GetProperty(propertyName);
            if(property != null) {
                if(property.PropertyType == typeof(char)) {
                    string s = e.NewValue.ToString();
                    if(s.Length == 0) {
                        Telerik.WinControls.UI.PropertyGridItem item = e.Item as Telerik.WinControls.UI.PropertyGridItem;
                        if(item!=null) {
                            item.ErrorMessage = _T("m_CSVDelimiterError");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds translation keys from the selected exporter's TranslationPrefix. For example,
        /// with prefix "abc", an item "Delimiter" gets label key "m_abc_Delimiter" and tooltip key
        /// "m_abctt_Delimiter", and a group "General" gets "m_abccat_General". This relies on
        /// data.SelectedExporter being set, which is true once a format has been chosen.
        /// </summary>
        void rpGrid_CreateItemElement(object sender, Telerik.WinControls.UI.CreatePropertyGridItemElementEventArgs e) {
            if(e.Item is PropertyGridItem) {
                e.Item.Label = _T(string.Format("m_{0}_{1}", data.SelectedExporter.TranslationPrefix, e.Item.Name));
                e.Item.Description = e.Item.ToolTipText = _T(string.Format("m_{0}tt_{1}", data.SelectedExporter.TranslationPrefix, e.Item.Name));
            } else if(e.Item is PropertyGridGroupItem) {
                e.Item.Label = _T(string.Format("m_{0}cat_{1}", data.SelectedExporter.TranslationPrefix, e.Item.Name));
            } else {
                Console.WriteLine(e.ItemElementType.Name);
            }
        }
        #endregion


        #region IWizardPanel Members

        /// <summary>
        /// Raised by the button handlers below so the wizard host can move on, go back, finish or
        /// cancel.
        /// </summary>
        public event EventHandler<WizardEventArgs> OperationDone;

        /// <summary>
        /// Load reads this data, so this must run before the panel loads. If data is still null
        /// then, Load returns and the format list stays empty.
        /// </summary>
        public void InitializeData(object data) {
            this.data = data as ExportData;
            InitializeExporters();
        }

        private void InitializeExporters() {
            //register standard exporters
            IExporter exporter = new TextExporter();
            // The built-in exporters get the shared UI dictionary as translator and are registered
            // before any plugin.
            exporter.Translator = UIDictionary.Instance;
            data.RegisterExporter(exporter);
            
            exporter = new SeparatedFieldsExporter();
            exporter.Translator = UIDictionary.Instance;
            data.RegisterExporter(exporter);

            exporter = new XmlExporter();
            exporter.Translator = UIDictionary.Instance;
            data.RegisterExporter(exporter);

            //initialize plugins
            foreach(string pluginpath in ClientSettings.ExportPlugins) {
                // A plugin that fails to load returns null and is skipped, so one bad path does
                // not stop the other exporters.
                exporter = this.LoadExternalPlugin(pluginpath);
                if(exporter != null) {
                    data.RegisterExporter(exporter);
                }
            }

            //initialize modules - exporters
            InitializeExternalModules();
        }

        /// <summary>
        /// Loads external plugins that extend funtionality
        /// </summary>
        /// <param name="pluginpath">the plugin path </param>
        private IExporter LoadExternalPlugin(string pluginpath) {
            // load plugin dll
            Assembly assembly = null;
            try {
                // The path from the settings is loaded as that exact file. A missing file or an
                // invalid image is logged and yields null.
                assembly = Assembly.LoadFile(pluginpath);
            } catch(FileNotFoundException) {
                TraceLog.Append(Severity.ERROR, "Plugin not found: {0}", pluginpath);
                return null;
            } catch(BadImageFormatException e) {
                TraceLog.Append(Severity.ERROR, "Failed to load extrernal plugin {0}", pluginpath);
                TraceLog.Append(Severity.ERROR, e);
                return null;
            }

            IExporter plugin = null;

            ConstructorInfo method;
            //iterate through all types in dll library
            try {
                // Types are matched by the interface name "IExporter". Only types with a
                // parameterless constructor are created. When several types match, each is
                // created, but the last one overwrites plugin and is the one returned.
                foreach(Type type in assembly.GetTypes()) {
                    //is this a plugin class ?
                    if(type.GetInterface("IExporter") != null) {
                        //do class contains empty constuctor ?
                        method = type.GetConstructor(new Type[] { });

                        //create a plugin class instance using empty constructor
                        if(method != null) {
                            plugin = method.Invoke(new object[] { }) as IExporter;
                        }
                    }
                }
            } catch(BadImageFormatException e) {
                TraceLog.Append(Severity.ERROR, "Failed to load extrernal plugin {0}", pluginpath);
                TraceLog.Append(Severity.ERROR, e);
                return null;
            }
            // Null if no matching type was found.
            return plugin;
        }

        private void InitializeExternalModules() {
        }

        /// <summary>
        /// The Finish button is hidden on this step; Next, Previous and Cancel are shown.
        /// </summary>
        public bool ShowNext {
            get {
                return true;
            }
        }

        public bool ShowPrevious {
            get {
                return true;
            }
        }

        public bool ShowFinish {
            get {
                return false;
            }
        }

        public bool ShowCancel {
            get {
                return true;
            }
        }

        /// <summary>
        /// Each read creates a new FinishPanel and links it back to this panel, so Previous on that
        /// step returns here.
        /// </summary>
        public IWizardPanel NextPanel {
            get {
                IWizardPanel next = new FinishPanel();
                next.PreviousPanel = this;
                return next;
            }
        }

        public IWizardPanel PreviousPanel {
            get {
                return previous;
            }
            set {
                previous = value;
            }
        }

        /// <summary>
        /// Null means the wizard keeps its default button texts.
        /// </summary>
        public string CustomTextNext {
            get {
                return null;
            }
        }

        public string CustomTextPrevious {
            get {
                return null;
            }
        }

        public string CustomTextFinish {
            get {
                return null;
            }
        }

        /// <summary>
        /// The checks run in order: format, report type, file name, parameters. The first that
        /// fails shows its message and returns, so OperationDone is raised only when all four pass.
        /// </summary>
        public void OnNextButtonPessed(Object sender, EventArgs e) {
            //get that from combo
            if(data.SelectedExporter == null) {
                GETMessageBox.Show(GETUserControl._T("m_Export_SelectExportFormat"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if(data.SelectedExporter.ExportType == ExportTypeEnum.Unknown) {
                GETMessageBox.Show(GETUserControl._T("m_Export_SelectReportType"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if(data.FileName == null || data.FileName == string.Empty) {
                GETMessageBox.Show(GETUserControl._T("m_Export_SelectExportLocation"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if(!data.SelectedExporter.Parameters.IsValid()) {
                GETMessageBox.Show(GETUserControl._T("m_Export_InvalidExportParameters"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            //if everything is set ok then notify ends
            if(OperationDone != null) {
                OperationDone(this, new WizardEventArgs(WizardButtonEnum.Next));
            }
        }

        /// <summary>
        /// Going back needs no checks, so the event is raised at once.
        /// </summary>
        public void OnPreviousButtonPressed(Object sender, EventArgs e) {
            if(OperationDone != null) {
                OperationDone(this, new WizardEventArgs(WizardButtonEnum.Previous));
            }
        }

        public void OnFinishButtonPressed(Object sender, EventArgs e) {
            if(OperationDone != null) {
                OperationDone(this, new WizardEventArgs(WizardButtonEnum.Finish));
            }
        }

        public void OnCancelButtonPressed(Object sender, EventArgs e) {
            if(OperationDone != null) {
                OperationDone(this, new WizardEventArgs(WizardButtonEnum.Cancel));
            }
        }

		#endregion

        /// <summary>
        /// A format is listed when its exporter allows hybrid export or the current selection is
        /// not hybrid. For example, with a hybrid selection, an exporter whose AllowHybridExport is
        /// false is left out. Each element carries the short format id, which the selection handler
        /// reads back. The designer code sets this combo to sort its items.
        /// </summary>
        private void SelectFormatPanel_Load(object sender, EventArgs e) {
            if(data == null)
                return;

            // fill available formats
            ComboBoxElement comboBoxElement;
            bool isHybrid = data.SelectedItems.IsHybrid;

            foreach(short id in data.RegisteredFormats) {
                if(data.GetExporter(id).AllowHybridExport || !isHybrid) {
                    comboBoxElement = new ComboBoxElement(data.GetExporter(id).Name, id);
                    comboExportFormats.Items.Add(comboBoxElement);
                }
            }
        }

        /// <summary>
        /// Runs only when the user commits a choice, not when the code sets the selection.
        /// </summary>
        private void comboExportFormats_SelectionChangeCommitted(object sender, EventArgs e) {
            ComboBoxElement comboBoxElement = comboExportFormats.SelectedItem as ComboBoxElement;
            // The lines below read data.SelectedExporter after data.ExportFormat is set, so this
            // assignment has to come first.
            short exportFormatId = (short)comboBoxElement.Value;

            // Adjust UI
            btnBrowse.Enabled = true;

            // update datasource
            data.ExportFormat = exportFormatId;

            // fill available export types accordingly
            
            bool isHybrid = data.SelectedItems.IsHybrid;
            // Cleared so that types from a format chosen earlier do not stay in the list.
            comboExportTypes.Items.Clear();

            ComboBoxElement comboType;
            ExportTypeEnum exportType;
            // For a hybrid selection, only the types the exporter allows for hybrid export are
            // offered. Each item's text is translated from a key such as "m_exptyp_" plus the enum
            // name.
            for(int i = 0; i < data.SelectedExporter.AllowedExportTypes.Length; i++) {
                exportType = data.SelectedExporter.AllowedExportTypes[i];
                if(!isHybrid || data.SelectedExporter.AllowHybridExportForType(exportType)) {
                    comboType = new ComboBoxElement(TranslationDictionary.TranslateKey(string.Format("m_exptyp_{0}", exportType)), exportType);
                    comboExportTypes.Items.Add(comboType);
                }
            }
            // The first listed type is selected by code rather than left blank.
            comboExportTypes.SelectedItem = comboExportTypes.Items[0];

            // Fill the parameter datagrid
            IExportParams parameters = data.SelectedExporter.Parameters;

            // Binding the parameters makes the grid build its items, and rpGrid_CreateItemElement
            // labels them with this exporter's prefix.
            rpGrid.SelectedObject = parameters;
        }

        /// <summary>
        /// The dialog's extension and filter come from the selected exporter, so without one the
        /// user only gets a message.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e) {
            // first check if an export format has been selected
            if(data.SelectedExporter == null) {
                GETMessageBox.Show(GETUserControl._T("m_Export"), GETUserControl._T("m_SelectExportFormatFirst"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Setup the save file dialog
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.CheckPathExists = true;
            sfd.DefaultExt = data.SelectedExporter.FileExtension;
            sfd.OverwritePrompt = true;
            sfd.Title = data.SelectedExporter.Name;
            sfd.AddExtension = true;
            // For example, with description "Text file" and extension "txt", the filter is "Text
            // file|*.txt|All files|*.*".
            sfd.Filter = string.Format("{0}|*.{1}|All files|*.*", data.SelectedExporter.FileDescription, data.SelectedExporter.FileExtension);
            if(sfd.ShowDialog() == DialogResult.OK) { 
                // The path is written to both the label and the shared data. OnNextButtonPessed
                // checks only data.FileName.
                textPath.Text = sfd.FileName;
                data.FileName = sfd.FileName;
            }
        }

        private void comboExportTypes_SelectionChangeCommitted(object sender, EventArgs e) {
        }

        private void comboExportTypes_SelectedIndexChanged(object sender, EventArgs e) {
            ComboBoxElement anExportType = comboExportTypes.SelectedItem as ComboBoxElement;
            // Stores the chosen enum on the exporter itself. OnNextButtonPessed rejects
            // ExportTypeEnum.Unknown there.
            data.SelectedExporter.ExportType = (ExportTypeEnum)anExportType.Value;
        }
	}
}
