namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings
{
    partial class ColorSettingsPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pickGradientMed = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.pickGradientLow = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.pickGradientHi = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panelManualColors = new System.Windows.Forms.Panel();
            this.pickerPalette6 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.pickerPalette5 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.pickerPalette4 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.pickerPalette3 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.pickerPalette2 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.pickerPalette1 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.pickerPalette7 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.pickerPalette8 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.label999 = new System.Windows.Forms.Label();
            this.rbGradientManual = new System.Windows.Forms.RadioButton();
            this.rbGradientAuto = new System.Windows.Forms.RadioButton();
            this.gradientPanel = new Com.BelroNex.GradientPanel();
            System.Windows.Forms.GroupBox groupBox3 = new System.Windows.Forms.GroupBox();
            this.colorPicker3 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.colorPicker2 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.colorPicker1 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.tlMain = new System.Windows.Forms.TableLayoutPanel();
            this.ulTitle = new Com.BelroNex.ULabel(this.components);
            this.cbColorNodeLabels = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.GroupBox groupBox4 = new System.Windows.Forms.GroupBox();
            this.pickerQuickfind1 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.pickerQuickFind0 = new Com.Sydevan.GET.ClientApp.Controls.ColorPicker();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panelManualColors.SuspendLayout();
            groupBox3.SuspendLayout();
            this.tlMain.SuspendLayout();
            groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gradientPanel);
            this.groupBox1.Controls.Add(this.pickGradientHi);
            this.groupBox1.Controls.Add(this.pickGradientMed);
            this.groupBox1.Controls.Add(this.pickGradientLow);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 19);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(226, 112);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "m_GradientColors";
            // 
            // pickGradientMed
            // 
            this.pickGradientMed.AutoSize = true;
            this.pickGradientMed.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickGradientMed.LabelText = "m_MediumGradientColor";
            this.pickGradientMed.Location = new System.Drawing.Point(6, 43);
            this.pickGradientMed.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickGradientMed.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickGradientMed.Name = "pickGradientMed";
            this.pickGradientMed.Selected = false;
            this.pickGradientMed.SelectedColor = System.Drawing.Color.Transparent;
            this.pickGradientMed.Size = new System.Drawing.Size(120, 16);
            this.pickGradientMed.TabIndex = 1;
            // 
            // pickGradientLow
            // 
            this.pickGradientLow.AutoSize = true;
            this.pickGradientLow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickGradientLow.LabelText = "m_LowerGradientColor";
            this.pickGradientLow.Location = new System.Drawing.Point(6, 21);
            this.pickGradientLow.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickGradientLow.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickGradientLow.Name = "pickGradientLow";
            this.pickGradientLow.Selected = false;
            this.pickGradientLow.SelectedColor = System.Drawing.Color.Transparent;
            this.pickGradientLow.Size = new System.Drawing.Size(120, 16);
            this.pickGradientLow.TabIndex = 0;
            // 
            // pickGradientHi
            // 
            this.pickGradientHi.AutoSize = true;
            this.pickGradientHi.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickGradientHi.LabelText = "m_HigherGradientColor";
            this.pickGradientHi.Location = new System.Drawing.Point(6, 65);
            this.pickGradientHi.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickGradientHi.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickGradientHi.Name = "pickGradientHi";
            this.pickGradientHi.Selected = false;
            this.pickGradientHi.SelectedColor = System.Drawing.Color.Transparent;
            this.pickGradientHi.Size = new System.Drawing.Size(120, 16);
            this.pickGradientHi.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panelManualColors);
            this.groupBox2.Controls.Add(this.label999);
            this.groupBox2.Controls.Add(this.rbGradientManual);
            this.groupBox2.Controls.Add(this.rbGradientAuto);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(235, 19);
            this.groupBox2.Name = "groupBox2";
            this.tlMain.SetRowSpan(this.groupBox2, 2);
            this.groupBox2.Size = new System.Drawing.Size(227, 210);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "m_ColorPalette";
            // 
            // panelManualColors
            // 
            this.panelManualColors.Controls.Add(this.pickerPalette1);
            this.panelManualColors.Controls.Add(this.pickerPalette2);
            this.panelManualColors.Controls.Add(this.pickerPalette3);
            this.panelManualColors.Controls.Add(this.pickerPalette4);
            this.panelManualColors.Controls.Add(this.pickerPalette5);
            this.panelManualColors.Controls.Add(this.pickerPalette7);
            this.panelManualColors.Controls.Add(this.pickerPalette8);
            this.panelManualColors.Controls.Add(this.pickerPalette6);
            this.panelManualColors.Location = new System.Drawing.Point(6, 93);
            this.panelManualColors.Name = "panelManualColors";
            this.panelManualColors.Size = new System.Drawing.Size(215, 89);
            this.panelManualColors.TabIndex = 11;
            // 
            // pickerPalette6
            // 
            this.pickerPalette6.AutoSize = true;
            this.pickerPalette6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickerPalette6.LabelText = "m_Color6";
            this.pickerPalette6.Location = new System.Drawing.Point(112, 25);
            this.pickerPalette6.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickerPalette6.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickerPalette6.Name = "pickerPalette6";
            this.pickerPalette6.Selected = false;
            this.pickerPalette6.SelectedColor = System.Drawing.Color.Transparent;
            this.pickerPalette6.Size = new System.Drawing.Size(67, 16);
            this.pickerPalette6.TabIndex = 5;
            this.pickerPalette6.Tag = "5";
            // 
            // pickerPalette5
            // 
            this.pickerPalette5.AutoSize = true;
            this.pickerPalette5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickerPalette5.LabelText = "m_Color5";
            this.pickerPalette5.Location = new System.Drawing.Point(112, 3);
            this.pickerPalette5.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickerPalette5.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickerPalette5.Name = "pickerPalette5";
            this.pickerPalette5.Selected = false;
            this.pickerPalette5.SelectedColor = System.Drawing.Color.Transparent;
            this.pickerPalette5.Size = new System.Drawing.Size(67, 16);
            this.pickerPalette5.TabIndex = 4;
            this.pickerPalette5.Tag = "4";
            // 
            // pickerPalette4
            // 
            this.pickerPalette4.AutoSize = true;
            this.pickerPalette4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickerPalette4.LabelText = "m_Color4";
            this.pickerPalette4.Location = new System.Drawing.Point(3, 69);
            this.pickerPalette4.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickerPalette4.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickerPalette4.Name = "pickerPalette4";
            this.pickerPalette4.Selected = false;
            this.pickerPalette4.SelectedColor = System.Drawing.Color.Transparent;
            this.pickerPalette4.Size = new System.Drawing.Size(67, 16);
            this.pickerPalette4.TabIndex = 3;
            this.pickerPalette4.Tag = "3";
            // 
            // pickerPalette3
            // 
            this.pickerPalette3.AutoSize = true;
            this.pickerPalette3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickerPalette3.LabelText = "m_Color3";
            this.pickerPalette3.Location = new System.Drawing.Point(3, 47);
            this.pickerPalette3.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickerPalette3.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickerPalette3.Name = "pickerPalette3";
            this.pickerPalette3.Selected = false;
            this.pickerPalette3.SelectedColor = System.Drawing.Color.Transparent;
            this.pickerPalette3.Size = new System.Drawing.Size(67, 16);
            this.pickerPalette3.TabIndex = 2;
            this.pickerPalette3.Tag = "2";
            // 
            // pickerPalette2
            // 
            this.pickerPalette2.AutoSize = true;
            this.pickerPalette2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickerPalette2.LabelText = "m_Color2";
            this.pickerPalette2.Location = new System.Drawing.Point(3, 25);
            this.pickerPalette2.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickerPalette2.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickerPalette2.Name = "pickerPalette2";
            this.pickerPalette2.Selected = false;
            this.pickerPalette2.SelectedColor = System.Drawing.Color.Transparent;
            this.pickerPalette2.Size = new System.Drawing.Size(67, 16);
            this.pickerPalette2.TabIndex = 1;
            this.pickerPalette2.Tag = "1";
            // 
            // pickerPalette1
            // 
            this.pickerPalette1.AutoSize = true;
            this.pickerPalette1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickerPalette1.LabelText = "m_Color1";
            this.pickerPalette1.Location = new System.Drawing.Point(3, 3);
            this.pickerPalette1.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickerPalette1.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickerPalette1.Name = "pickerPalette1";
            this.pickerPalette1.Selected = false;
            this.pickerPalette1.SelectedColor = System.Drawing.Color.Transparent;
            this.pickerPalette1.Size = new System.Drawing.Size(67, 16);
            this.pickerPalette1.TabIndex = 0;
            this.pickerPalette1.Tag = "0";
            // 
            // pickerPalette7
            // 
            this.pickerPalette7.AutoSize = true;
            this.pickerPalette7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickerPalette7.LabelText = "m_Color7";
            this.pickerPalette7.Location = new System.Drawing.Point(112, 47);
            this.pickerPalette7.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickerPalette7.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickerPalette7.Name = "pickerPalette7";
            this.pickerPalette7.Selected = false;
            this.pickerPalette7.SelectedColor = System.Drawing.Color.Transparent;
            this.pickerPalette7.Size = new System.Drawing.Size(67, 16);
            this.pickerPalette7.TabIndex = 7;
            this.pickerPalette7.Tag = "6";
            // 
            // pickerPalette8
            // 
            this.pickerPalette8.AutoSize = true;
            this.pickerPalette8.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickerPalette8.LabelText = "m_Color8";
            this.pickerPalette8.Location = new System.Drawing.Point(112, 69);
            this.pickerPalette8.MaximumSize = new System.Drawing.Size(120, 16);
            this.pickerPalette8.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickerPalette8.Name = "pickerPalette8";
            this.pickerPalette8.Selected = false;
            this.pickerPalette8.SelectedColor = System.Drawing.Color.Transparent;
            this.pickerPalette8.Size = new System.Drawing.Size(67, 16);
            this.pickerPalette8.TabIndex = 6;
            this.pickerPalette8.Tag = "7";
            // 
            // label999
            // 
            this.label999.AutoSize = true;
            this.label999.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label999.Location = new System.Drawing.Point(3, 68);
            this.label999.Name = "label999";
            this.label999.Size = new System.Drawing.Size(99, 13);
            this.label999.TabIndex = 10;
            this.label999.Text = "m_ManualColors";
            // 
            // rbGradientManual
            // 
            this.rbGradientManual.AutoSize = true;
            this.rbGradientManual.Location = new System.Drawing.Point(6, 42);
            this.rbGradientManual.Name = "rbGradientManual";
            this.rbGradientManual.Size = new System.Drawing.Size(107, 17);
            this.rbGradientManual.TabIndex = 9;
            this.rbGradientManual.TabStop = true;
            this.rbGradientManual.Text = "m_ManualPalette";
            this.rbGradientManual.UseVisualStyleBackColor = true;
            this.rbGradientManual.CheckedChanged += new System.EventHandler(this.rbGradientManual_CheckedChanged);
            // 
            // rbGradientAuto
            // 
            this.rbGradientAuto.AutoSize = true;
            this.rbGradientAuto.Location = new System.Drawing.Point(6, 21);
            this.rbGradientAuto.Name = "rbGradientAuto";
            this.rbGradientAuto.Size = new System.Drawing.Size(119, 17);
            this.rbGradientAuto.TabIndex = 8;
            this.rbGradientAuto.TabStop = true;
            this.rbGradientAuto.Text = "m_AutomaticPalette";
            this.rbGradientAuto.UseVisualStyleBackColor = true;
            this.rbGradientAuto.CheckedChanged += new System.EventHandler(this.rbGradientAuto_CheckedChanged);
            // 
            // gradientPanel
            // 
            this.gradientPanel.EndColor = System.Drawing.Color.Green;
            this.gradientPanel.Location = new System.Drawing.Point(25, 93);
            this.gradientPanel.MiddleColor = System.Drawing.Color.Yellow;
            this.gradientPanel.Name = "gradientPanel";
            this.gradientPanel.Size = new System.Drawing.Size(173, 10);
            this.gradientPanel.StartColor = System.Drawing.Color.Red;
            this.gradientPanel.TabIndex = 3;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(this.colorPicker3);
            groupBox3.Controls.Add(this.colorPicker2);
            groupBox3.Controls.Add(this.colorPicker1);
            groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox3.Enabled = false;
            groupBox3.Location = new System.Drawing.Point(3, 137);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(226, 92);
            groupBox3.TabIndex = 7;
            groupBox3.TabStop = false;
            groupBox3.Text = "m_HierarchyGraph";
            groupBox3.Visible = false;
            // 
            // colorPicker3
            // 
            this.colorPicker3.AutoSize = true;
            this.colorPicker3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.colorPicker3.LabelText = "m_MaxParticipation";
            this.colorPicker3.Location = new System.Drawing.Point(6, 63);
            this.colorPicker3.MaximumSize = new System.Drawing.Size(120, 16);
            this.colorPicker3.MinimumSize = new System.Drawing.Size(64, 16);
            this.colorPicker3.Name = "colorPicker3";
            this.colorPicker3.Selected = false;
            this.colorPicker3.SelectedColor = System.Drawing.Color.Transparent;
            this.colorPicker3.Size = new System.Drawing.Size(115, 16);
            this.colorPicker3.TabIndex = 2;
            // 
            // colorPicker2
            // 
            this.colorPicker2.AutoSize = true;
            this.colorPicker2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.colorPicker2.LabelText = "m_HigherParticipation";
            this.colorPicker2.Location = new System.Drawing.Point(6, 41);
            this.colorPicker2.MaximumSize = new System.Drawing.Size(120, 16);
            this.colorPicker2.MinimumSize = new System.Drawing.Size(64, 16);
            this.colorPicker2.Name = "colorPicker2";
            this.colorPicker2.Selected = false;
            this.colorPicker2.SelectedColor = System.Drawing.Color.Transparent;
            this.colorPicker2.Size = new System.Drawing.Size(120, 16);
            this.colorPicker2.TabIndex = 1;
            // 
            // colorPicker1
            // 
            this.colorPicker1.AutoSize = true;
            this.colorPicker1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.colorPicker1.LabelText = "m_LowerParticipation";
            this.colorPicker1.Location = new System.Drawing.Point(6, 19);
            this.colorPicker1.MaximumSize = new System.Drawing.Size(120, 16);
            this.colorPicker1.MinimumSize = new System.Drawing.Size(64, 16);
            this.colorPicker1.Name = "colorPicker1";
            this.colorPicker1.Selected = false;
            this.colorPicker1.SelectedColor = System.Drawing.Color.Transparent;
            this.colorPicker1.Size = new System.Drawing.Size(120, 16);
            this.colorPicker1.TabIndex = 0;
            // 
            // tlMain
            // 
            this.tlMain.ColumnCount = 2;
            this.tlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlMain.Controls.Add(this.ulTitle, 0, 0);
            this.tlMain.Controls.Add(groupBox3, 0, 2);
            this.tlMain.Controls.Add(this.groupBox1, 0, 1);
            this.tlMain.Controls.Add(this.groupBox2, 1, 1);
            this.tlMain.Controls.Add(this.cbColorNodeLabels, 0, 3);
            this.tlMain.Controls.Add(groupBox4, 1, 3);
            this.tlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMain.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlMain.Location = new System.Drawing.Point(0, 0);
            this.tlMain.Name = "tlMain";
            this.tlMain.RowCount = 5;
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlMain.Size = new System.Drawing.Size(465, 320);
            this.tlMain.TabIndex = 8;
            // 
            // ulTitle
            // 
            this.ulTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ulTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ulTitle.Location = new System.Drawing.Point(3, 0);
            this.ulTitle.Name = "ulTitle";
            this.ulTitle.Size = new System.Drawing.Size(226, 16);
            this.ulTitle.TabIndex = 4;
            this.ulTitle.Text = "m_CustomColors";
            // 
            // cbColorNodeLabels
            // 
            this.cbColorNodeLabels.AutoSize = true;
            this.cbColorNodeLabels.Location = new System.Drawing.Point(3, 235);
            this.cbColorNodeLabels.Name = "cbColorNodeLabels";
            this.cbColorNodeLabels.Size = new System.Drawing.Size(134, 17);
            this.cbColorNodeLabels.TabIndex = 8;
            this.cbColorNodeLabels.Text = "m_ColorizeNodeLabels";
            this.cbColorNodeLabels.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(this.pickerQuickfind1);
            groupBox4.Controls.Add(this.pickerQuickFind0);
            groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox4.Location = new System.Drawing.Point(235, 235);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(227, 82);
            groupBox4.TabIndex = 9;
            groupBox4.TabStop = false;
            groupBox4.Text = "m_QuickFindColors";
            // 
            // pickerQuickfind1
            // 
            this.pickerQuickfind1.AutoSize = true;
            this.pickerQuickfind1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickerQuickfind1.LabelText = "m_WhenFoundInAggr";
            this.pickerQuickfind1.Location = new System.Drawing.Point(9, 41);
            this.pickerQuickfind1.MaximumSize = new System.Drawing.Size(0, 16);
            this.pickerQuickfind1.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickerQuickfind1.Name = "pickerQuickfind1";
            this.pickerQuickfind1.Selected = false;
            this.pickerQuickfind1.SelectedColor = System.Drawing.Color.Transparent;
            this.pickerQuickfind1.Size = new System.Drawing.Size(127, 16);
            this.pickerQuickfind1.TabIndex = 5;
            // 
            // pickerQuickFind0
            // 
            this.pickerQuickFind0.AutoSize = true;
            this.pickerQuickFind0.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pickerQuickFind0.LabelText = "m_WhenFoundInNodes";
            this.pickerQuickFind0.Location = new System.Drawing.Point(9, 19);
            this.pickerQuickFind0.MaximumSize = new System.Drawing.Size(0, 16);
            this.pickerQuickFind0.MinimumSize = new System.Drawing.Size(64, 16);
            this.pickerQuickFind0.Name = "pickerQuickFind0";
            this.pickerQuickFind0.Selected = false;
            this.pickerQuickFind0.SelectedColor = System.Drawing.Color.Transparent;
            this.pickerQuickFind0.Size = new System.Drawing.Size(136, 16);
            this.pickerQuickFind0.TabIndex = 4;
            // 
            // ColorSettingsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tlMain);
            this.Name = "ColorSettingsPanel";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panelManualColors.ResumeLayout(false);
            this.panelManualColors.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            this.tlMain.ResumeLayout(false);
            this.tlMain.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private Controls.ColorPicker pickGradientMed;
        private Controls.ColorPicker pickGradientLow;
        private Controls.ColorPicker pickGradientHi;
        private System.Windows.Forms.GroupBox groupBox2;
        private Controls.ColorPicker pickerPalette6;
        private Controls.ColorPicker pickerPalette5;
        private Controls.ColorPicker pickerPalette4;
        private Controls.ColorPicker pickerPalette3;
        private Controls.ColorPicker pickerPalette2;
        private Controls.ColorPicker pickerPalette1;
        private Controls.ColorPicker pickerPalette7;
        private Controls.ColorPicker pickerPalette8;
        private BelroNex.GradientPanel gradientPanel;
        private Controls.ColorPicker colorPicker3;
        private Controls.ColorPicker colorPicker2;
        private Controls.ColorPicker colorPicker1;
        private System.Windows.Forms.TableLayoutPanel tlMain;
        private BelroNex.ULabel ulTitle;
        private System.Windows.Forms.CheckBox cbColorNodeLabels;
        private System.Windows.Forms.Label label999;
        private System.Windows.Forms.RadioButton rbGradientManual;
        private System.Windows.Forms.RadioButton rbGradientAuto;
        private System.Windows.Forms.Panel panelManualColors;
        private Controls.ColorPicker pickerQuickfind1;
        private Controls.ColorPicker pickerQuickFind0;
    }
}
