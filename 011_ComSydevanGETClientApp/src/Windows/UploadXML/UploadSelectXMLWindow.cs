/*
 * Collects XML files into a grid where the user gives each one a description, an OPID and an XSD,
 * then raises EventSelectXMLhandler so the parent can take the rows from UploadSelectCtrl. Files
 * arrive by drag and drop or through the open-file dialog, and both paths go through
 * DataSetAddFile. That method appends a DataUpload to the controller's Data list and rebinds the
 * grid to a BindingList wrapping it. The two combo columns are refilled by RefreshListUpload in
 * the constructor and on every Activated event, and exanteMode picks which XSD type and map
 * variant they load. After each edit or combo pick, CheckDisableSubmitButton re-evaluates the
 * whole grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;

using Com.BelroNex.Helpers;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.UploadXml;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows.UploadXML
{
	/// <summary>
	/// Hosts the grid, its combo sources and the OPID-to-XSD map; all of that state lives in the
	/// fields below and is rebuilt on each activation.
	/// </summary>
	public class UploadSelectXMLWindow : GETWindow
	{
		/// <summary>
		/// Backing delegate for the public EventSelectXMLhandler event; btnSubmit_Click is the only
		/// place that invokes it.
		/// </summary>
		private EventHandler _EventSelectXMLhandler;
        /// <summary>
        /// Created before InitializeComponent so it exists for the first RefreshListUpload; its
        /// Data list is the row store the grid is bound to, exposed read-only through
        /// UploadSelectCtrl.
        /// </summary>
        private UploadCtrl uploadSelectCtrl;
        /// <summary>
        /// OPID-to-XSD pairs reloaded by PopulateOPIDColumn on every refresh; it becomes an empty
        /// list rather than null when the messaging call returns nothing.
        /// </summary>
        private List<XsdMapElement> xsdmap;
        /// <summary>
        /// The constructor subscribes a handler that forwards the event's MessagingError and its
        /// ExtraValue to ManageMessagingError.
        /// </summary>
        private event EventHandler<Com.BelroNex.Helpers.EventArgs<MessagingError>> ErrorHappened;
        /// <summary>
        /// Fixed at construction: it selects XSDs of type 1 instead of 0, map variant 1 instead of
        /// 0, and prefixes the window title with "ExAnte - ".
        /// </summary>
        private bool exanteMode;

        private IContainer components;
        private Button buttonAdd;
        private Button buttonDeleteRow;
        private Button btnSubmit;
        private OpenFileDialog openFileDialogXml;
        private DataGridView dgViewUpload;
        private Button btnMultipleXSD;
        private Com.BelroNex.ULabel uLabel1;
        private Panel panel1;
        private Panel panel2;
        private Button btnGetZIP;
        private DataGridViewTextBoxColumn FileName;
        private DataGridViewTextBoxColumn FileDescription;
        private DataGridViewComboBoxColumn OPID;
        private DataGridViewComboBoxColumn XSD;

        /// <summary>
        /// Add and remove go to the private delegate so the class can test it for null and invoke
        /// it directly.
        /// </summary>
        public event EventHandler EventSelectXMLhandler
		{
			add { _EventSelectXMLhandler += value; }
			remove { _EventSelectXMLhandler -= value; }
		}
        
        public UploadCtrl UploadSelectCtrl
        {
            get { return uploadSelectCtrl; }
        }
        
        /// <summary>
        /// Order matters here: InitializeComponent must create the controls before
        /// InitializeDataGridView and RefreshListUpload touch them, and the title prefix is
        /// prepended to whatever Text holds after Translate and the refresh.
        /// </summary>
        public UploadSelectXMLWindow(bool exanteMode)
		{
            this.exanteMode = exanteMode;
            this.uploadSelectCtrl = new UploadCtrl();
			InitializeComponent();
            this.Icon = GETWindow.FromBitmap(GeneralResources.webservice);

            this.ErrorHappened += UploadSelectXMLWindow_ErrorHappened;

            InitializeDataGridView();

            Translate();
            RefreshListUpload();

            if (this.exanteMode)
            {
                this.Text = "ExAnte - " + this.Text;
            }            
		}

        void UploadSelectXMLWindow_ErrorHappened(object sender, Com.BelroNex.Helpers.EventArgs<MessagingError> e)
        {
            ManageMessagingError(e.Content, e.Content.ExtraValue);
        }
        
        #region ControlProperties
        /// <summary>
        /// Overrides two designer settings: CellSelect becomes FullRowSelect, and AutoSize header
        /// height becomes a fixed 30. Full-row selection matters because delete, Ctrl+C, the
        /// multiple-XSD button and the ZIP export all work on SelectedRows.
        /// </summary>
        public void InitializeDataGridView()
        {
            this.dgViewUpload.AutoGenerateColumns = false;
            this.dgViewUpload.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgViewUpload.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgViewUpload.ColumnHeadersHeight = 30;
            this.dgViewUpload.AllowUserToAddRows = false;
            this.dgViewUpload.Rows.Clear();
        }
        #endregion

        #region Functions

        /// <summary>
        /// Runs from the constructor and on every Activated event. It disables Submit and rebuilds
        /// both combo sources, and Submit stays off until the next CheckDisableSubmitButton call.
        /// </summary>
        public void RefreshListUpload()
        {
            Cursor.Current = Cursors.WaitCursor;
            btnSubmit.Enabled = false;

            PopulateXSDColumn();

            PopulateOPIDColumn();

            if (this.uploadSelectCtrl.Data == null)
            {
                this.dgViewUpload.DataSource = this.uploadSelectCtrl.Data;
            }

            Cursor.Current = Cursors.Default;
        }

        private void PopulateXSDColumn()
        {
            List<UploadXsd> xsdList = this.uploadSelectCtrl.GetUploadXsd();

            // Ex-ante mode keeps only XsdType 1 entries; normal mode keeps only XsdType 0 entries.
            if (exanteMode == true)
            {
                xsdList = xsdList.Where(x => x.XsdType == 1).ToList();
            }
            else
            {
                xsdList = xsdList.Where(x => x.XsdType == 0).ToList();
            }

            byte[] emptyvar = new byte[0];

            // Placeholder entry at index 0, so the list is always one longer than the filtered
            // schemas. OpIdComboSelectedIndexChanged relies on this offset and reads Count == 2 as
            // exactly one real schema, at index 1.
            xsdList.Insert(0, new UploadXsd(_T("m_NoSchemaSelected"), @"", 0, emptyvar));

            try
            {
                // Cells bind to DataUpload.XsdId, show the schema's FileName and store its ID.
                this.XSD.DataPropertyName = "XsdId";
                this.XSD.DisplayMember = "FileName";
                this.XSD.ValueMember = "ID";
                this.XSD.DataSource = xsdList;
            }
            catch (NullReferenceException)
            {
                // catch this chain comming from the activated event in cross form switching
            }
        }

        /// <summary>
        /// Builds the OPID combo from the profile's AllTags split on ';'. Each tag is both key and
        /// value, and the list is sorted by key. Example: "B;A" gives [A, B], then a placeholder
        /// goes in front because there is more than one entry. A single tag stays alone, which lets
        /// DataSetAddFile preselect it.
        /// </summary>
        private void PopulateOPIDColumn()
        {
            MessagingError err;
            // Map variant 1 in ex-ante mode, 0 otherwise. A non-OK status is only logged and does
            // not stop the column from being filled.
            var xsdmap_array = Messaging.GetXsdMap(out err, exanteMode ? (ushort)1 : (ushort)0);
            if (err.Status != ResponseStatus.OK)
                TraceLog.Append(Severity.INFORMATION, "No OPID to XSD map element found (probably because there's no uplaoded file)");
            this.xsdmap = xsdmap_array == null ? new List<XsdMapElement>() : new List<XsdMapElement>(xsdmap_array);
            List<KeyValuePair<string, string>> opidList = new List<KeyValuePair<string, string>>();

            //To Poppulate the OPID Combobox

            string[] opIds = Messaging.Descriptor.Profile.AllTags.Split(';');

            foreach (string opId in opIds)
            {
                opidList.Add(new KeyValuePair<string, string>(opId, opId));
            }

            // String.Compare here is culture-sensitive, not ordinal.
            opidList.Sort((a, b) => String.Compare(a.Key, b.Key));

            if (opidList.Count > 1)
            {
                // The placeholder's value "0000ZZ000ZZ000" is what the rest of this class treats
                // as "no OPID chosen".
                opidList.Insert(0, new KeyValuePair<string, string>(_T("m_SelectOpId"), "0000ZZ000ZZ000"));
            }
            
            DataGridViewComboBoxColumn opIdCombo = this.dgViewUpload.Columns["OPID"] as DataGridViewComboBoxColumn;
            opIdCombo.DisplayMember = "Key";
            opIdCombo.ValueMember = "Value";
            opIdCombo.DataSource = opidList;
        }

        /// <summary>
        /// Accepts any file drop here; the XML extension check happens only on drop.
        /// </summary>
        private void dataGridView1_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Handles each dropped file on its own, so one rejected file or a swallowed IOException
        /// does not stop the remaining files. A file the controller reports as already present gets
        /// a message box and is skipped; the rest go to DataSetAddFile.
        /// </summary>
        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                for (int i = 0; i < files.Length; i++)
                {

                    // Case-insensitive check: "a.Xml" gives ".Xml", which upper-cases to ".XML".
                    if (Path.GetExtension(files[i]).ToUpper() == ".XML")
                    {
                        try
                        {
                            if (this.uploadSelectCtrl.CheckFileAlreadyExists(files[i]))
                            {
                                GETMessageBox.Show(string.Format(_T("m_FileDoesntExist"), files[i]),
                                                  MessageBoxButtons.OK
                                                 );
                            }
                            else
                            {
                                this.DataSetAddFile(files[i]);
                            }
                        }
                        catch (IOException) { }
                    }
                    else
                    {
                        GETMessageBox.Show(string.Format(_T("m_FileIsNotXML"), files[i]),
                                            MessageBoxButtons.OK
                                           );
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new row with ID -1, an empty description, XsdId 0 and a default OPID, and
        /// appends it to the controller's list. It then rebinds the grid and opens the editor on
        /// the first row whose description is blank. Duplicates are rejected with a message
        /// instead.
        /// </summary>
        protected void DataSetAddFile(string newfilename)
        {
            string filename = Path.GetFileName(newfilename);
            string filepath = Path.GetDirectoryName(newfilename);

            if (!this.uploadSelectCtrl.CheckFileAlreadyExists(newfilename))
            {
                DataGridViewComboBoxColumn opIdCombo = this.dgViewUpload.Columns["OPID"] as DataGridViewComboBoxColumn;
                opIdCombo.DisplayMember = "Key";
                opIdCombo.ValueMember = "Value";
                // Relies on PopulateOPIDColumn having set this DataSource already; the
                // constructor's refresh guarantees that.
                List<KeyValuePair<string, string>> opIdSourceList = (List<KeyValuePair<string, string>>)opIdCombo.DataSource;

                IList<DataUpload> listDataUpload = this.uploadSelectCtrl.Data;
                DataUpload newDataUpload = new DataUpload();
                newDataUpload.ID = -1;
                newDataUpload.FileName = filename;
                newDataUpload.FileUploadPath = filepath;
                newDataUpload.Description = string.Empty;
                newDataUpload.XsdId = 0;

                /*Default selecting the only value if one OpID exists*/
                if (opIdSourceList.Count == 1)
                {
                    newDataUpload.OpID = opIdSourceList[0].Value;
                }
                else
                {
                    newDataUpload.OpID = "0000ZZ000ZZ000";
                }
                
                //Uploader
                newDataUpload.UploaderLocalName = WindowsIdentity.GetCurrent().Name;
                newDataUpload.UploaderComputerName = Environment.MachineName;

                // Adds straight to the controller's Data, which is the list later read on submit.
                listDataUpload.Add(newDataUpload);

                // Finds the first row with a blank description, not necessarily the new one.
                // Example: descriptions ["x", "", new ""] give rowToGoto 1.
                int rowToGoto = -1;
                for (int k = 0; k < listDataUpload.Count; k++)
                {
                    if (listDataUpload[k].Description.Trim().Length == 0)
                    {
                        rowToGoto = k;
                        break;
                    }
                }

                // BindingList over an IList wraps that same list instead of copying it, so
                // removals made through the grid's source also reach the controller's Data.
                BindingList<DataUpload> newList = new BindingList<DataUpload>(listDataUpload);
                this.dgViewUpload.DataSource = newList;

                //go to row to describe
                if (rowToGoto >= 0 && rowToGoto < listDataUpload.Count)
                {
                    this.dgViewUpload.CurrentCell = this.dgViewUpload.Rows[rowToGoto].Cells["FileDescription"];
                    // true selects the cell's whole text when editing starts.
                    this.dgViewUpload.BeginEdit(true);
                }
            }
            else
            {
                GETMessageBox.Show(_T("m_FileAlreadyExists"), MessageBoxButtons.OK);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            AddFile();
        }

        /// <summary>
        /// Adding Upload File to Message
        /// </summary>
        private void AddFile()
        {
            this.openFileDialogXml.Filter = _T("m_XmlSelectionFilter");
            this.openFileDialogXml.FilterIndex = 1;
            // Each selected file goes through DataSetAddFile separately, so duplicates are
            // rejected one at a time.
            this.openFileDialogXml.Multiselect = true;

            if (this.openFileDialogXml.ShowDialog() == DialogResult.OK)
            {
                foreach (string filename in this.openFileDialogXml.FileNames)
                {
                    DataSetAddFile(filename);
                }
            }
        }


        /// <summary>
        /// Removes the selected rows by grid index from the grid's current source. It recognises
        /// that source by type name: a BindingList after DataSetAddFile or ResetList, otherwise a
        /// List. Any other type falls through to a fresh empty list.
        /// </summary>
        private void deleteRowsFromDG()
        {
            DataGridViewSelectedRowCollection selectedRows = this.dgViewUpload.SelectedRows;

            IList<DataUpload> currentSource = new List<DataUpload>();

            if (selectedRows != null && selectedRows.Count > 0)
            {
                object oldSource = this.dgViewUpload.DataSource;
                // Type.Name holds only the short generic name such as "BindingList`1", so the
                // check matches the collection kind without comparing the element type.
                if (oldSource.GetType().Name == typeof(BindingList<DataUpload>).Name)
                {
                    currentSource = (BindingList<DataUpload>)this.dgViewUpload.DataSource;
                }
                else if (oldSource.GetType().Name == typeof(List<DataUpload>).Name)
                {
                    currentSource = (List<DataUpload>)this.dgViewUpload.DataSource;
                }

                foreach (DataGridViewRow row in selectedRows)
                {
                    if (row.Index > -1)
                    {
                        currentSource.RemoveAt(row.Index);
                    }
                }

                // Clearing the source first makes the grid drop and rebuild its rows even though
                // the same object is assigned back.
                this.dgViewUpload.DataSource = null;
                this.dgViewUpload.DataSource = currentSource;
            }
            // Submit is only forced off when the grid is empty; otherwise its state is left as it
            // was.
            if (this.dgViewUpload.Rows.Count == 0)
            {
                this.btnSubmit.Enabled = false;
            }
        }


        private void buttonDeleteRow_Click(object sender, EventArgs e)
        {
            deleteRowsFromDG();
        }


        private void dgViewUpload_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete uses the same path as the delete button.
            if (e.KeyCode == Keys.Delete)
            {
                deleteRowsFromDG();
            }
            // Ctrl+C copies only the first selected row's description, and SuppressKeyPress stops
            // the grid's own copy. The key is suppressed even when nothing is selected.
            if (e.Control && e.KeyCode == Keys.C)
            {
                DataGridViewSelectedRowCollection selectedRows = this.dgViewUpload.SelectedRows;
                if (selectedRows.Count > 0)
                {
                    Clipboard.SetText(selectedRows[0].Cells["FileDescription"].Value.ToString());
                }
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// ButtonSubmit_Click: Raises the EventSelectXMLhandler event to the parent form.
        /// </summary>
        private void btnSubmit_Click(object sender, System.EventArgs e)
        {
            // Does nothing on an empty grid. If the controller reports a row without an XSD, a
            // message is shown and the event is not raised.
            if (this.dgViewUpload.Rows.Count > 0)
            {
                if (this.uploadSelectCtrl.checkXSDNotSelected())  //Check whether the XSD in DataGridView is not set, then Show Error message.
                {
                    GETMessageBox.Show(_T("m_PleaseSelectXSD"),
                        MessageBoxButtons.OK
                        );
                    return;
                }

                if (_EventSelectXMLhandler != null)
                    _EventSelectXMLhandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Applies one XSD from DescriptionDialog to the selected rows, or to every row when none
        /// is selected. It refuses if any selected row still has the placeholder OPID. The button
        /// is created hidden in InitializeComponent.
        /// </summary>
        private void btnMultipleXSD_Click(object sender, System.EventArgs e)
        {
            bool hasEmptyOpId = false;

            foreach (DataGridViewRow currRow in this.dgViewUpload.SelectedRows)
            {
                // The |= with an immediate break stops at the first selected row with the
                // placeholder OPID. With no selection the loop does not run and the check passes.
                hasEmptyOpId |= (currRow.DataBoundItem as DataUpload).OpID == "0000ZZ000ZZ000";
                
                if (hasEmptyOpId)
                    break;
            }

            if (hasEmptyOpId)
            {
                GETMessageBox.Show(_T("m_UploadError_NotAllOpIdsAssigned"),
                    MessageBoxIcon.Exclamation
                    );
            }
            else
            {
                DescriptionDialog dlg = new DescriptionDialog();
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // A SelectedXsdId of -1 or less leaves every cell unchanged, but the Submit
                    // check below still runs.
                    if (dlg.SelectedXsdId > -1)
                    {
                        if (this.dgViewUpload.SelectedRows.Count == 0)
                        // no selection means all rows
                        {
                            foreach (DataGridViewRow currRow in this.dgViewUpload.Rows)
                            {
                                if (currRow.Cells["XSD"].Value == (object)String.Empty)
                                    currRow.Cells["XSD"].Value = dlg.SelectedXsdId;
                            }
                        }
                        else
                        // use only selection
                        {
                            foreach (DataGridViewRow currRow in this.dgViewUpload.SelectedRows)
                            {
                                currRow.Cells["XSD"].Value = dlg.SelectedXsdId;
                            }
                        }
                    }
                    // Passing null skips the editing-control branch and checks only the committed
                    // cell values.
                    CheckDisableSubmitButton(null);
                }
            }
        }

        /// <summary>
        /// The grid reuses the same editing ComboBox across cells, so each handler is removed
        /// before it is added; otherwise subscriptions would pile up on every edit. Both columns
        /// get the drop-down and enter handlers, but only OPID picks recalculate the XSD.
        /// </summary>
        private void dgViewUpload_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            int indexColumn = this.dgViewUpload.CurrentCell.ColumnIndex;
            string columnName = this.dgViewUpload.Columns[indexColumn].Name;
            if (columnName == "OPID")
                if (e.Control is ComboBox)
                {
                    (e.Control as ComboBox).SelectedIndexChanged -= OpIdComboSelectedIndexChanged;
                    (e.Control as ComboBox).SelectedIndexChanged += OpIdComboSelectedIndexChanged;
                    (e.Control as ComboBox).DropDown -= this.UploadSelectXMLWindow_DropDown;
                    (e.Control as ComboBox).DropDown += this.UploadSelectXMLWindow_DropDown;
                    (e.Control as ComboBox).Enter -= comboBox_Enter;
                    (e.Control as ComboBox).Enter += comboBox_Enter;
                    e.Control.BackColor = SystemColors.Window;
                }
            if (columnName == "XSD")
                if (e.Control is ComboBox)
                {
                    ComboBox xsdCombo = e.Control as ComboBox;
                    xsdCombo.SelectedIndexChanged -= XsdComboSelectedIndexChanged;
                    xsdCombo.SelectedIndexChanged += XsdComboSelectedIndexChanged;
                    (e.Control as ComboBox).DropDown -= this.UploadSelectXMLWindow_DropDown;
                    (e.Control as ComboBox).DropDown += this.UploadSelectXMLWindow_DropDown;
                    (e.Control as ComboBox).Enter -= comboBox_Enter;
                    (e.Control as ComboBox).Enter += comboBox_Enter;
                    e.Control.BackColor = SystemColors.Window;

                }
        }

        /// <summary>
        /// With EditOnEnter, this opens the list as soon as the focused combo is entered, so one
        /// click shows the choices.
        /// </summary>
        private void comboBox_Enter(object sender, EventArgs e)
        {
            (sender as ComboBox).DroppedDown = (sender as ComboBox).Focused;
        }

        private void UploadSelectXMLWindow_DropDown(object sender, EventArgs e)
        {
            (sender as ComboBox).BackColor = Color.White;
        }
           
        /// <summary>
        /// Derives the row's XsdId from the OPID just picked. A null pick gives 0. With two or more
        /// real schemas, the first map entry for that OPID is used, and a placeholder, empty or
        /// unmapped OPID gives 0. With exactly one real schema its ID is used whatever the OPID.
        /// With none the result is 0.
        /// </summary>
        private void OpIdComboSelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl opCombo = sender as DataGridViewComboBoxEditingControl;
            DataUpload du = this.dgViewUpload.CurrentCell.OwningRow.DataBoundItem as DataUpload;
            // The column's entries, as its DataSource holds them (it has no Items of its own).
            IList xsds = (IList)this.XSD.DataSource;
            if (opCombo.SelectedValue != null)
            {
                // xsds includes the placeholder. Example: [placeholder, S(ID 7)] has Count 2, so
                // any OPID gives XsdId 7.
                if (xsds.Count > 2)
                {
                    // A pair yields its Key; any other value, normally the ValueMember string, is
                    // used as text.
                    string opid = (opCombo.SelectedValue is KeyValuePair<string, string>) 
                        ? ((KeyValuePair<string, string>)opCombo.SelectedValue).Key
                        : opCombo.SelectedValue.ToString();
                    if (String.IsNullOrEmpty(opid) || opid == "0000ZZ000ZZ000")
                        du.XsdId = 0;
                    else if (this.xsdmap.Exists(m => m.OpId == opid))
                    {
                        du.XsdId = this.xsdmap.Find(m => m.OpId == opid).XsdId;
                    }
                    else
                        du.XsdId = 0;
                }
                else if (xsds.Count == 2)
                    du.XsdId = ((UploadXsd)xsds[1]).ID;
                else
                    du.XsdId = 0;
            }
            else
                du.XsdId = 0;
            // Repaints the row so the XSD cell shows the XsdId just written to the bound item.
            this.dgViewUpload.InvalidateRow(this.dgViewUpload.CurrentRow.Index);
            CheckDisableSubmitButton(sender);
        }

        private void XsdComboSelectedIndexChanged(object sender, EventArgs e)
        {
            CheckDisableSubmitButton(sender);
        }


        /// <summary>
        /// Disables the submit button till an XSD for all files has been selected
        /// </summary>
        private void CheckDisableSubmitButton(object sender)
        {
            // Starts disabled, so every early return leaves Submit off; only the end of a full
            // pass enables it.
            this.btnSubmit.Enabled = false;

            if (this.dgViewUpload.Rows.Count == 0)
                return;

            // When called from an editing combo, the pick may not be committed to the cell yet, so
            // it is checked first. Null, empty, the placeholder and "0" all keep Submit off.
            if (sender != null && sender is DataGridViewComboBoxEditingControl)
            {
                DataGridViewComboBoxEditingControl depCombo = sender as DataGridViewComboBoxEditingControl;

                if (depCombo.SelectedValue == null)
                    return;

                string opid = (depCombo.SelectedValue is KeyValuePair<string, string>)
                         ? ((KeyValuePair<string, string>)depCombo.SelectedValue).Value
                         : depCombo.SelectedValue.ToString();

                if (String.IsNullOrEmpty(opid) || opid == "0000ZZ000ZZ000" || opid == "0")
                    return;
            }

            foreach (DataGridViewRow currRow in this.dgViewUpload.Rows)
            {
                if (currRow.Cells != null)
                {
                    // Only text box cells (FileName and FileDescription) are tested here, because
                    // the combo cells are not DataGridViewTextBoxCell. Any one empty formatted
                    // value keeps Submit off.
                    Boolean doesRowHaveEmptyDescription = (from DataGridViewTextBoxCell x in currRow.Cells.OfType<DataGridViewTextBoxCell>() 
                         where String.IsNullOrEmpty(x.FormattedValue.ToString()) select x).Any();

                    if (doesRowHaveEmptyDescription)
                    {
                        return;
                    }
                }

                // Convert.ToInt32 turns a null cell value into 0, so an unset XSD counts the same
                // as XsdId 0.
                if (Convert.ToInt32(currRow.Cells["XSD"].Value) == 0)
                {
                    return;
                }
                if (((string)currRow.Cells["OPID"].Value).CompareTo("0000ZZ000ZZ000") == 0)
                {
                    return;
                }
            }

            this.btnSubmit.Enabled = true;
        }

        /// <summary>
        /// Replaces the controller's rows with an empty BindingList and binds the grid to it.
        /// deleteRowsFromDG then takes its BindingList branch.
        /// </summary>
        public void ResetList()
        {
            this.uploadSelectCtrl.Data = new BindingList<DataUpload>();
            this.dgViewUpload.DataSource = uploadSelectCtrl.Data;

        }


        /// <summary>
        /// Every activation reloads both combo sources and switches Submit off again.
        /// </summary>
        void UploadSelectXMLWindow_Activated(object sender, System.EventArgs e)
        {
            RefreshListUpload();
        }


        /// <summary>
        /// Writes each selected row's Data bytes to the chosen folder as &lt;name&gt;.zip,
        /// overwriting an existing file. Example: "report.xml" becomes "report.zip". It relies on
        /// grid row indexes matching positions in the controller's Data.
        /// </summary>
        private void btnGetZIP_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbdialog = new FolderBrowserDialog();
            if (fbdialog.ShowDialog() == DialogResult.OK)
            {
                string dir = fbdialog.SelectedPath;
                foreach (DataGridViewRow selectedrow in dgViewUpload.SelectedRows)
                {
                    DataUpload du = this.uploadSelectCtrl.Data[selectedrow.Index];
                    File.WriteAllBytes(dir + "\\" + Path.GetFileNameWithoutExtension(du.FileName) + ".zip", du.Data);
                }
            }
        }

        #endregion

        /// <summary>
        /// Restores copying (without header text) that CellBeginEdit switched off, then
        /// re-evaluates Submit from the committed values.
        /// </summary>
        private void dgViewUpload_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            dgViewUpload.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.CheckDisableSubmitButton(null);

        }

        private void dgViewUpload_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Header cells report negative indexes and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            DataUpload du = this.dgViewUpload.Rows[e.RowIndex].DataBoundItem as DataUpload;
            // An XSD edit is cancelled until the row has a real OPID, because the XSD depends on
            // the OPID pick.
            if (this.dgViewUpload.Columns[e.ColumnIndex].Name == "XSD")
            {
                if (String.IsNullOrEmpty(du.OpID) || du.OpID == "0000ZZ000ZZ000")
                {
                    GETMessageBox.Show(_T("m_SelectOpIdFirst"),
                        MessageBoxIcon.Error
                    );
                    e.Cancel = true;
                }
            }
            // Copying stays off while a cell is being edited.
            dgViewUpload.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;

        }

        private void dgViewUpload_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Only acts when exactly one row is reported added. It selects that row, makes its
            // FileName cell current and starts editing.
            if (e.RowIndex > -1 && e.RowCount == 1)
            {
                DataGridViewCell c = this.dgViewUpload.Rows[e.RowIndex].Cells["FileName"];
                this.dgViewUpload.Rows[e.RowIndex].Selected = true;
                this.dgViewUpload.CurrentCell = c;
                this.dgViewUpload.BeginEdit(true);

            }
        }

        private void dgViewUpload_SelectionChanged(object sender, EventArgs e)
        {
            // The delete button follows the selection, so it starts disabled (see
            // InitializeComponent) until a row is selected.
            this.buttonDeleteRow.Enabled = this.dgViewUpload.SelectedRows.Count > 0;
        }

        /// <summary>
        /// The combo cell of the OPID and XSD columns. Mono's DataGridViewComboBoxCell converts the text shown to the
        /// value's type (shows the value itself, and opens its list on whatever was picked last) instead of mapping one
        /// to the other through DisplayMember and ValueMember of its DataSource; this cell maps them.
        /// </summary>
        private class MappedComboBoxCell : DataGridViewComboBoxCell
        {
            /// <summary>
            /// Scans the cell's DataSource and returns toMember of the first item whose fromMember
            /// equals the given value, reading both by property name. Example: for an XSD item with
            /// FileName "a.xsd" and ID 5, Map(5, "ID", "FileName") gives "a.xsd". A null DataSource
            /// or no match gives null.
            /// </summary>
            private object Map(object from, string fromMember, string toMember)
            {
                foreach (object item in (IEnumerable)this.DataSource ?? new object[0])
                {
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                    if (Equals(properties[fromMember].GetValue(item), from))
                        return properties[toMember].GetValue(item);
                }
                return null;
            }

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                ComboBox comboBox = (ComboBox)this.DataGridView.EditingControl;
                // FindStringExact returns -1 when nothing matches, which leaves the editor with no
                // selected item.
                comboBox.SelectedIndex = comboBox.FindStringExact(initialFormattedValue as string);
            }

            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                // Display text back to the stored value. Example: the OPID placeholder's text maps
                // to "0000ZZ000ZZ000". The base conversion is used only when Map finds nothing.
                return Map(formattedValue, this.DisplayMember, this.ValueMember) ?? base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }

            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                // Stored value to display text; the base formatting is the fallback when the value
                // is not in the list.
                return Map(value, this.ValueMember, this.DisplayMember) ?? base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates the controls and wires their events. Both combo columns get MappedComboBoxCell
        /// templates before they are added to the grid. The XSD column gets its DataPropertyName
        /// later in PopulateXSDColumn, and InitializeDataGridView later overrides the selection
        /// mode and header sizing set here. Texts hold m_ keys, and the multiple-XSD and ZIP
        /// buttons start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UploadSelectXMLWindow));
            this.dgViewUpload = new DataGridView();
            this.FileName = new DataGridViewTextBoxColumn();
            this.FileDescription = new DataGridViewTextBoxColumn();
            this.OPID = new DataGridViewComboBoxColumn();
            this.XSD = new DataGridViewComboBoxColumn();
            this.OPID.CellTemplate = new MappedComboBoxCell();
            this.XSD.CellTemplate = new MappedComboBoxCell();
            this.buttonAdd = new Button();
            this.buttonDeleteRow = new Button();
            this.btnSubmit = new Button();
            this.openFileDialogXml = new OpenFileDialog();
            this.btnMultipleXSD = new Button();
            this.uLabel1 = new Com.BelroNex.ULabel(this.components);
            this.panel1 = new Panel();
            this.btnGetZIP = new Button();
            this.panel2 = new Panel();
            ((ISupportInitialize)this.dgViewUpload).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgViewUpload
            // 
            this.dgViewUpload.AllowDrop = true;
            this.dgViewUpload.AllowUserToAddRows = false;
            this.dgViewUpload.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = Color.FromArgb(245, 250, 255);
            alternatingRowsStyle.SelectionBackColor = Color.FromArgb(186, 206, 232);
            this.dgViewUpload.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dgViewUpload.BackgroundColor = SystemColors.Window;
            this.dgViewUpload.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgViewUpload.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgViewUpload.Columns.AddRange(new DataGridViewColumn[] {
                this.FileName,
                this.FileDescription,
                this.OPID,
                this.XSD});
            this.dgViewUpload.Dock = DockStyle.Fill;
            this.dgViewUpload.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgViewUpload.GridColor = SystemColors.Window;
            this.dgViewUpload.Location = new Point(0, 8);
            this.dgViewUpload.Name = "dgViewUpload";
            this.dgViewUpload.RowHeadersVisible = false;
            this.dgViewUpload.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsStyle.SelectionBackColor = Color.LightSteelBlue;
            this.dgViewUpload.RowsDefaultCellStyle = rowsStyle;
            this.dgViewUpload.RowTemplate.DefaultCellStyle.NullValue = "-";
            this.dgViewUpload.ScrollBars = ScrollBars.Vertical;
            this.dgViewUpload.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgViewUpload.ShowEditingIcon = false;
            this.dgViewUpload.Size = new Size(776, 473);
            this.dgViewUpload.TabIndex = 3;
            this.dgViewUpload.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgViewUpload_CellBeginEdit);
            this.dgViewUpload.CellEndEdit += new DataGridViewCellEventHandler(this.dgViewUpload_CellEndEdit);
            this.dgViewUpload.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgViewUpload_EditingControlShowing);
            this.dgViewUpload.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dgViewUpload_RowsAdded);
            this.dgViewUpload.SelectionChanged += new EventHandler(this.dgViewUpload_SelectionChanged);
            this.dgViewUpload.DragDrop += new DragEventHandler(this.dataGridView1_DragDrop);
            this.dgViewUpload.DragOver += new DragEventHandler(this.dataGridView1_DragOver);
            this.dgViewUpload.KeyDown += new KeyEventHandler(this.dgViewUpload_KeyDown);
            // 
            // FileName
            // 
            this.FileName.DataPropertyName = "FileName";
            this.FileName.FillWeight = 10.11787F;
            this.FileName.HeaderText = "m_FileName";
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.Width = 300;
            // 
            // FileDescription
            // 
            this.FileDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.FileDescription.DataPropertyName = "Description";
            this.FileDescription.HeaderText = "m_Description";
            this.FileDescription.MaxInputLength = 8192;
            this.FileDescription.MinimumWidth = 200;
            this.FileDescription.Name = "FileDescription";
            this.FileDescription.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // OPID
            // 
            this.OPID.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.OPID.DataPropertyName = "OpID";
            this.OPID.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            this.OPID.HeaderText = "m_OPID";
            this.OPID.MinimumWidth = 160;
            this.OPID.Name = "OPID";
            this.OPID.SortMode = DataGridViewColumnSortMode.Automatic;
            this.OPID.ToolTipText = "m_tt_SelectOPID";
            this.OPID.Width = 160;
            // 
            // XSD
            // 
            this.XSD.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.XSD.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            this.XSD.HeaderText = "m_UPL_XSD";
            this.XSD.MinimumWidth = 160;
            this.XSD.Name = "XSD";
            this.XSD.Resizable = DataGridViewTriState.True;
            this.XSD.SortMode = DataGridViewColumnSortMode.Automatic;
            this.XSD.Width = 160;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = AnchorStyles.Left;
            this.buttonAdd.BackColor = SystemColors.ButtonFace;
            this.buttonAdd.BackgroundImageLayout = ImageLayout.Center;
            this.buttonAdd.ForeColor = Color.Black;
            this.buttonAdd.Image = (Image)resources.GetObject("buttonAdd.Image");
            this.buttonAdd.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonAdd.Location = new Point(0, 5);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(85, 27);
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.Text = "m_Add";
            this.buttonAdd.TextAlign = ContentAlignment.MiddleRight;
            this.buttonAdd.UseVisualStyleBackColor = false;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // buttonDeleteRow
            // 
            this.buttonDeleteRow.Anchor = AnchorStyles.Left;
            this.buttonDeleteRow.BackColor = SystemColors.ButtonFace;
            this.buttonDeleteRow.BackgroundImageLayout = ImageLayout.Center;
            this.buttonDeleteRow.Enabled = false;
            this.buttonDeleteRow.ForeColor = Color.Black;
            this.buttonDeleteRow.Image = (Image)resources.GetObject("buttonDeleteRow.Image");
            this.buttonDeleteRow.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonDeleteRow.Location = new Point(91, 5);
            this.buttonDeleteRow.Name = "buttonDeleteRow";
            this.buttonDeleteRow.Size = new Size(99, 27);
            this.buttonDeleteRow.TabIndex = 5;
            this.buttonDeleteRow.Text = "m_Delete";
            this.buttonDeleteRow.TextAlign = ContentAlignment.MiddleRight;
            this.buttonDeleteRow.UseVisualStyleBackColor = false;
            this.buttonDeleteRow.Click += new EventHandler(this.buttonDeleteRow_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Anchor = AnchorStyles.Right;
            this.btnSubmit.BackColor = SystemColors.ButtonFace;
            this.btnSubmit.BackgroundImageLayout = ImageLayout.Center;
            this.btnSubmit.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSubmit.ForeColor = Color.Black;
            this.btnSubmit.Image = (Image)resources.GetObject("btnSubmit.Image");
            this.btnSubmit.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSubmit.Location = new Point(677, 5);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new Size(99, 27);
            this.btnSubmit.TabIndex = 6;
            this.btnSubmit.Text = "m_Submit";
            this.btnSubmit.TextAlign = ContentAlignment.MiddleRight;
            this.btnSubmit.UseVisualStyleBackColor = false;
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            // 
            // btnMultipleXSD
            // 
            this.btnMultipleXSD.Anchor = AnchorStyles.Right;
            this.btnMultipleXSD.BackColor = SystemColors.ButtonFace;
            this.btnMultipleXSD.BackgroundImageLayout = ImageLayout.Center;
            this.btnMultipleXSD.ForeColor = Color.Black;
            this.btnMultipleXSD.Image = (Image)resources.GetObject("btnMultipleXSD.Image");
            this.btnMultipleXSD.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnMultipleXSD.Location = new Point(572, 5);
            this.btnMultipleXSD.Name = "btnMultipleXSD";
            this.btnMultipleXSD.Size = new Size(99, 27);
            this.btnMultipleXSD.TabIndex = 7;
            this.btnMultipleXSD.Text = "m_MultipleXSD";
            this.btnMultipleXSD.TextAlign = ContentAlignment.MiddleRight;
            this.btnMultipleXSD.UseVisualStyleBackColor = false;
            this.btnMultipleXSD.Visible = false;
            this.btnMultipleXSD.Click += new EventHandler(this.btnMultipleXSD_Click);
            // 
            // uLabel1
            // 
            this.uLabel1.Dock = DockStyle.Top;
            this.uLabel1.Font = new Font("Microsoft Sans Serif", 12.75F, FontStyle.Bold);
            this.uLabel1.ForeColor = Color.SteelBlue;
            this.uLabel1.Location = new Point(8, 8);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new Size(776, 25);
            this.uLabel1.TabIndex = 8;
            this.uLabel1.Text = "m_FileUpload_Select";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnGetZIP);
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Controls.Add(this.buttonDeleteRow);
            this.panel1.Controls.Add(this.btnMultipleXSD);
            this.panel1.Controls.Add(this.btnSubmit);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(8, 522);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(776, 35);
            this.panel1.TabIndex = 9;
            // 
            // btnGetZIP
            // 
            this.btnGetZIP.Location = new Point(357, 8);
            this.btnGetZIP.Name = "btnGetZIP";
            this.btnGetZIP.Size = new Size(75, 23);
            this.btnGetZIP.TabIndex = 8;
            this.btnGetZIP.Text = "Get ZIP";
            this.btnGetZIP.UseVisualStyleBackColor = true;
            this.btnGetZIP.Visible = false;
            this.btnGetZIP.Click += new EventHandler(this.btnGetZIP_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgViewUpload);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(8, 33);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(0, 8, 0, 8);
            this.panel2.Size = new Size(776, 489);
            this.panel2.TabIndex = 10;
            // 
            // UploadSelectXMLWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(792, 565);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.uLabel1);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.HideOnClose = true;
            this.MaximizeBox = false;
            this.Name = "UploadSelectXMLWindow";
            this.Padding = new Padding(8);
            this.Text = "m_FileUpload_Select";
            this.Activated += new EventHandler(this.UploadSelectXMLWindow_Activated);
            ((ISupportInitialize)this.dgViewUpload).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
