/*
 * Declares the state of a Telerik report about a case, along with the designer-held sections and
 * items of its printed layout. A static constructor runs once, before the type is first used. It
 * maps each filter option key to the set of case history status names it covers, then merges those
 * sets into one lookup of handled statuses. Each new instance reads its area labels from
 * TranslationDictionary in field initializers, which run before the constructor body calls
 * InitializeComponent. The remaining fields are the page, group and table sections, text boxes and
 * picture boxes of the layout.
 */
#region using directives

using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.ConfigurationLayer;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System.Text.RegularExpressions;

#endregion
namespace Com.Sydevan.GET.ClientApp.Reports {
    public partial class CasePrintableReport : Report {
        #region Constructor
        /// <summary>
        /// Conversion factor of 2.54 between inches and centimetres.
        /// </summary>
        private const double InchPerCm = 2.54;
        /// <summary>
        /// Maps a filter option key to the status names it covers. It is filled only by the static
        /// constructor, so it is shared by every instance and is already populated when any
        /// instance exists.
        /// </summary>
        private static Dictionary<string, HashSet<string>> optionStatusMaps = null;
        /// <summary>
        /// Union of every status set in optionStatusMaps, giving a single membership test for
        /// whether any option key covers a given status name.
        /// </summary>
        private static HashSet<string> filterHandledStatus = null;
        /// <summary>
        /// Accepts unsigned decimal text such as "42" or "3.14". The empty alternative permits a
        /// missing fraction, while the anchors reject "3.", ".5", "-1" and text with anything
        /// before or after the number.
        /// </summary>
        private static Regex isNumeric = new Regex("^\\d+(|\\.\\d+)$", RegexOptions.Singleline);
        private CmCaseReportStatusEntity data;
        Dictionary<string, string> columnMapping = new Dictionary<string,string>();
        /// <summary>
        /// These labels are looked up each time an instance is constructed, so they follow whatever
        /// translation TranslationDictionary returns at that moment rather than being fixed once
        /// for the type.
        /// </summary>
        string OVERALL = TranslationDictionary.TranslateKey("m_overall");
        string PROCUREMENT = TranslationDictionary.TranslateKey("m_procurement");
        string CONTRACTMGT = TranslationDictionary.TranslateKey("m_contractMgt");
        string ELEGIBILITY = TranslationDictionary.TranslateKey("m_elegibility");
        string PERFORMANCE = TranslationDictionary.TranslateKey("m_performance");
        string CONCENTRATION = TranslationDictionary.TranslateKey("m_concentration");
        string OTHER = TranslationDictionary.TranslateKey("m_other");
        string REPUTATIONANDFRAUD = TranslationDictionary.TranslateKey("m_reputationAndFraud");
        /// <summary>
        /// Runs once before the first access to the type, so both static sets are complete before
        /// any instance or caller reads them.
        /// </summary>
        static CasePrintableReport() {
            // HashSet ignores repeated additions, so the doubled "CaseAccept" and
            // "ClosingProposal" entries under allstatus are each stored once. The "extra" key maps
            // to an empty set and contributes nothing to the union below.
            optionStatusMaps = new Dictionary<string, HashSet<string>>() {
                { "descchange", new HashSet<string>() { "CaseDescriptionChanged" } },
                { "links", new HashSet<string>() { "LinkAdded", "LinkModified"  } },
                { "comm", new HashSet<string>() { "CommentAdded", "CommentModified" } },
                { "allstatus", new HashSet<string>() { "CaseAssign", "CaseReAssign", "StatusChanged", "CaseCreated", "CaseRefuse", "CaseAccept", "CaseAccept", "ClosingProposal", "CaseWhiteList", "ClosingProposal", "CaseBlackList", "CaseAcceptWhiteListed", "CaseAcceptBlackList", "CaseOpen", "CaseUpdated", "CaseWhiteListedProposal", "CaseBlackListedProposal", "CaseReopen", "CaseCancel", "CaseDecline"  } },
                { "extra", new HashSet<string>() },
            };

            // UnionWith keeps a single copy of a name that appears under several keys. With the
            // shown maps, the result combines the four non-empty sets: descchange, links, comm and
            // allstatus.
            filterHandledStatus = new HashSet<string>();
            foreach(KeyValuePair<string, HashSet<string>> kv in optionStatusMaps) {
                filterHandledStatus.UnionWith(kv.Value);
            }
        }
        /// <summary>
        /// By the time this body runs, the translated label fields have already been set by their
        /// initializers.
        /// </summary>
        public CasePrintableReport() {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }
        #endregion

        #region Designer fields
        /// <summary>
        /// Component container kept with the report; the fields after it hold the layout's
        /// sections, tables, text boxes and picture boxes under the names they carry.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.TextBox textBoxTitle;
        private Telerik.Reporting.PictureBox pictureBox2;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection;
        private Telerik.Reporting.GroupFooterSection groupFooterSection;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection1;
        private Telerik.Reporting.GroupFooterSection groupFooterSection1;
        private Telerik.Reporting.Table tableGeneralInfo;
        private Telerik.Reporting.TextBox textBox13;
        private Telerik.Reporting.TextBox textBox14;
        private Telerik.Reporting.TextBox textBox15;
        private Telerik.Reporting.TextBox textBox16;
        private Telerik.Reporting.TextBox textBox27;
        private Telerik.Reporting.TextBox textBox28;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection2;
        private Telerik.Reporting.GroupFooterSection groupFooterSection2;
        private Telerik.Reporting.Table table2;
        private Telerik.Reporting.TextBox textBox30;
        private Telerik.Reporting.TextBox textBox47;
        private Telerik.Reporting.TextBox textBox29;
        private Telerik.Reporting.TextBox textBox35;
        private Telerik.Reporting.TextBox textBox31;
        private Telerik.Reporting.TextBox textBox45;
        private Telerik.Reporting.TextBox textBox43;
        private Telerik.Reporting.TextBox textBox41;
        private Telerik.Reporting.TextBox textBox39;
        private Telerik.Reporting.TextBox textBox37;
        private Telerik.Reporting.TextBox textBox33;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection3;
        private Telerik.Reporting.GroupFooterSection groupFooterSection3;
        /// <summary>
        /// Object data source field declared alongside the group sections and tables of the layout.
        /// </summary>
        private Telerik.Reporting.ObjectDataSource alertDataSource1;
        private Telerik.Reporting.TextBox textBox57;
        private Telerik.Reporting.TextBox textBox58;
        private Telerik.Reporting.TextBox textBox59;
        private Telerik.Reporting.TextBox textBox60;
        private Telerik.Reporting.TextBox textBox61;
        private Telerik.Reporting.TextBox textBox62;
        private Telerik.Reporting.TextBox textBox63;
        private Telerik.Reporting.TextBox textBox64;
        private Telerik.Reporting.TextBox textBox65;
        private Telerik.Reporting.TextBox textBox66;
        private Telerik.Reporting.TextBox textBox67;
        private Telerik.Reporting.TextBox textBox68;
        private Telerik.Reporting.TextBox textBox69;
        private Telerik.Reporting.TextBox textBox70;
        private Telerik.Reporting.TextBox textBox71;
        private Telerik.Reporting.TextBox textBox72;
        /// <summary>
        /// Picture boxes come in IS_ and CS_ pairs, one pair for each area whose label is
        /// translated above, from overall through reputation and fraud: eight pairs, sixteen boxes.
        /// </summary>
        private Telerik.Reporting.PictureBox pictureBoxIS_OVERALL;
        private Telerik.Reporting.PictureBox pictureBoxIS_PROCUREMENT;
        private Telerik.Reporting.PictureBox pictureBoxCS_OVERALL;
        private Telerik.Reporting.PictureBox pictureBoxCS_PROCUREMENT;
        private Telerik.Reporting.PictureBox pictureBoxIS_CONTRACTMGT;
        private Telerik.Reporting.PictureBox pictureBoxCS_CONTRACTMGT;
        private Telerik.Reporting.PictureBox pictureBoxIS_ELIGIBILITY;
        private Telerik.Reporting.PictureBox pictureBoxCS_ELIGIBILITY;
        private Telerik.Reporting.PictureBox pictureBoxIS_PERFORMANCE;
        private Telerik.Reporting.PictureBox pictureBoxCS_PERFORMANCE;
        private Telerik.Reporting.PictureBox pictureBoxIS_CONCENTRATION;
        private Telerik.Reporting.PictureBox pictureBoxIS_OTHER;
        private Telerik.Reporting.PictureBox pictureBoxCS_OTHER;
        private Telerik.Reporting.PictureBox pictureBoxIS_REPUTATION_AND_FRAUD;
        private Telerik.Reporting.PictureBox pictureBoxCS_REPUTATION_AND_FRAUD;
        private Telerik.Reporting.PictureBox pictureBoxCS_CONCENTRATION;
        private Telerik.Reporting.Table table3;
        private Telerik.Reporting.TextBox textBox32;
        private Telerik.Reporting.TextBox textBox44;
        private Telerik.Reporting.TextBox textBox34;
        private Telerik.Reporting.TextBox textBox40;
        private Telerik.Reporting.TextBox textBox36;
        /// <summary>
        /// Declared as a TextBox, not a Table, so code that uses it gets text box members only.
        /// </summary>
        private Telerik.Reporting.TextBox tableHistory;
        private Telerik.Reporting.TextBox textBox42;
        private Telerik.Reporting.TextBox textBox49;
        private Telerik.Reporting.TextBox textBox48;
        private Telerik.Reporting.TextBox textBox46;
        /// <summary>
        /// Page footer section, followed by the text boxes and shape placed in the layout.
        /// </summary>
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        private Telerik.Reporting.TextBox textBox50;
        private Telerik.Reporting.TextBox textBox51;
        private Telerik.Reporting.Shape shape2;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBox12;
        private Telerik.Reporting.TextBox textBox6;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.TextBox textBox9;
        private Telerik.Reporting.TextBox textBox10;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox8;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox11;
        private Telerik.Reporting.TextBox textBox5;
        /// <summary>
        /// Declared as a PictureBox despite its text box name, so it holds an image item rather
        /// than text.
        /// </summary>
        private Telerik.Reporting.PictureBox textBox54;
        private Telerik.Reporting.TextBox textBox75;
        private Telerik.Reporting.TextBox textBox52;
        private Telerik.Reporting.TextBox textBox19;
        private Telerik.Reporting.TextBox textBox56;
        private Telerik.Reporting.TextBox textBox21;
        private Telerik.Reporting.TextBox textBox22;
        private Telerik.Reporting.TextBox textBox17;
        private Telerik.Reporting.TextBox textBox55;
        private Telerik.Reporting.TextBox textBox23;
        private Telerik.Reporting.TextBox textBox38;
        #endregion
    }
}
