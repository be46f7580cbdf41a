using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.UploadXml
{
    /// <summary>
    /// Lets the user choose one of the XML schemas (descriptions) the server holds, by their
    /// description. Ex-ante schemas have XsdType 1, the others 0: an ex-ante dialog lists the
    /// ex-ante ones only, the other dialog lists the others, and the ex-ante ones too when
    /// DisplayExAnte is set before it is shown.
    /// </summary>
    public class XsdDescriptionDialog : Form
    {
        private const int ExAnteXsdType = 1;

        private readonly bool exAnte;
        private readonly ComboBox comboXsd;
        private readonly Button btnOk;

        public XsdDescriptionDialog(bool exAnte)
        {
            this.exAnte = exAnte;
            Text = TranslationDictionary.TranslateKey("m_SelectXsdTitle");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 110);

            Label label = new Label();
            label.Text = TranslationDictionary.TranslateKey("m_SelectXsd");
            label.SetBounds(12, 12, 396, 18);
            Controls.Add(label);

            comboXsd = new ComboBox();
            comboXsd.DropDownStyle = ComboBoxStyle.DropDownList;
            comboXsd.SetBounds(12, 34, 396, 24);
            comboXsd.SelectedIndexChanged += (s, e) => btnOk.Enabled = comboXsd.SelectedItem != null;
            Controls.Add(comboXsd);

            btnOk = new Button();
            btnOk.Text = TranslationDictionary.TranslateKey("m_OK");
            btnOk.SetBounds(232, 72, 84, 26);
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Enabled = false;
            Controls.Add(btnOk);

            Button btnCancel = new Button();
            btnCancel.Text = TranslationDictionary.TranslateKey("m_Cancel");
            btnCancel.SetBounds(324, 72, 84, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnCancel);

            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Also lists the ex-ante schemas in a dialog that is not the ex-ante one.
        /// </summary>
        public bool DisplayExAnte { get; set; }

        /// <summary>
        /// The chosen schema, or null.
        /// </summary>
        protected UploadXsd SelectedXsd
        {
            get { return comboXsd.SelectedItem == null ? null : (UploadXsd)((ComboBoxElement)comboXsd.SelectedItem).Value; }
        }

        public string XsdFilename
        {
            get { return SelectedXsd == null ? null : SelectedXsd.FileName; }
        }

        public int? XsdId
        {
            get { return SelectedXsd == null ? (int?)null : SelectedXsd.ID; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            MessagingError err;
            UploadXsd[] all = Messaging.GetUploadXsd(out err);
            if (err.Status != ResponseStatus.Success && err.Status != ResponseStatus.NoData)
            {
                GETMessageBox.Show(TranslationDictionary.TranslateKey("m_Error"), err.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (UploadXsd xsd in (all ?? new UploadXsd[0]).Where(x => exAnte ? x.XsdType == ExAnteXsdType : x.XsdType != ExAnteXsdType || DisplayExAnte))
                comboXsd.Items.Add(new ComboBoxElement(string.IsNullOrEmpty(xsd.Description) ? xsd.FileName : xsd.Description, xsd));
            if (comboXsd.Items.Count > 0)
                comboXsd.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Chooses the schema (description) that uploaded XML files are checked against.
    /// </summary>
    public class DescriptionDialog : XsdDescriptionDialog
    {
        public DescriptionDialog()
            : base(false)
        {
        }

        /// <summary>
        /// The ID of the chosen schema, -1 when none.
        /// </summary>
        public int SelectedXsdId
        {
            get { return XsdId ?? -1; }
        }
    }
}
