using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.CustomControls
{
	partial class CmTextInputBoxAddLink
	{
		private IContainer components = null;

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

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblRemCharsTwo = new System.Windows.Forms.Label();
            this.lblRemainingChars = new System.Windows.Forms.Label();
            this.lblLink = new System.Windows.Forms.Label();
            this.txtRichInput = new System.Windows.Forms.RichTextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtInputErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtRichInputErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtInputErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRichInputErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Location = new System.Drawing.Point(522, 253);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "m_ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(26, 253);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "m_cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblRemCharsTwo
            // 
            this.lblRemCharsTwo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemCharsTwo.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.lblRemCharsTwo.Location = new System.Drawing.Point(412, 57);
            this.lblRemCharsTwo.Name = "lblRemCharsTwo";
            this.lblRemCharsTwo.Size = new System.Drawing.Size(165, 20);
            this.lblRemCharsTwo.TabIndex = 35;
            this.lblRemCharsTwo.Text = "lbl3";
            this.lblRemCharsTwo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRemainingChars
            // 
            this.lblRemainingChars.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemainingChars.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.lblRemainingChars.Location = new System.Drawing.Point(411, 213);
            this.lblRemainingChars.Name = "lblRemainingChars";
            this.lblRemainingChars.Size = new System.Drawing.Size(165, 20);
            this.lblRemainingChars.TabIndex = 32;
            this.lblRemainingChars.Text = "lbl2";
            this.lblRemainingChars.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLink
            // 
            this.lblLink.Location = new System.Drawing.Point(26, 8);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(328, 13);
            this.lblLink.TabIndex = 34;
            this.lblLink.Text = "lblLink";
            // 
            // txtRichInput
            // 
            this.txtRichInput.AcceptsTab = true;
            this.txtRichInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRichInputErrorProvider.SetIconAlignment(this.txtRichInput, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.txtRichInputErrorProvider.SetIconPadding(this.txtRichInput, 2);
            this.txtRichInput.Location = new System.Drawing.Point(26, 26);
            this.txtRichInput.MaxLength = 300;
            this.txtRichInput.Name = "txtRichInput";
            this.txtRichInput.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.txtRichInput.Size = new System.Drawing.Size(571, 53);
            this.txtRichInput.TabIndex = 33;
            this.txtRichInput.Text = "m_descField1Req";
            this.txtRichInput.TextChanged += new System.EventHandler(this.txtRichInput_TextChanged);
            this.txtRichInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRichInput_KeyDown);
            this.txtRichInput.Validated += new System.EventHandler(this.txtRichInput_Validated);
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(26, 85);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(328, 13);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "lblDescription";
            // 
            // txtDescription
            // 
            this.txtDescription.AcceptsReturn = true;
            this.txtDescription.AcceptsTab = true;
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInputErrorProvider.SetIconAlignment(this.txtDescription, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.txtInputErrorProvider.SetIconPadding(this.txtDescription, 2);
            this.txtDescription.Location = new System.Drawing.Point(26, 103);
            this.txtDescription.MaxLength = 3000;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(571, 133);
            this.txtDescription.TabIndex = 0;
            this.txtDescription.Text = "m_descField2Req";
            this.txtDescription.TextChanged += new System.EventHandler(this.txtInput_TextChanged);
            this.txtDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDescription_KeyDown);
            this.txtDescription.Validated += new System.EventHandler(this.txtInput_Validated);
            // 
            // txtInputErrorProvider
            // 
            this.txtInputErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.txtInputErrorProvider.ContainerControl = this;
            // 
            // txtRichInputErrorProvider
            // 
            this.txtRichInputErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.txtRichInputErrorProvider.ContainerControl = this;
            // 
            // CmTextInputBoxAddLink
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(614, 283);
            this.Controls.Add(this.lblRemCharsTwo);
            this.Controls.Add(this.lblRemainingChars);
            this.Controls.Add(this.lblLink);
            this.Controls.Add(this.txtRichInput);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtDescription);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CmTextInputBoxAddLink";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "TextInputBox";
            this.Text = "m_linkWindow";
            this.UseWinLister = false;
            this.Load += new System.EventHandler(this.CmTextInputBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtInputErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRichInputErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        private TextBox txtDescription;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ErrorProvider txtInputErrorProvider;
        private System.Windows.Forms.ErrorProvider txtRichInputErrorProvider;
        private Label lblRemainingChars;
        private Label lblRemainingCharsTwo;
        private Label lblLink;
        private RichTextBox txtRichInput;
        private Label lblRemCharsTwo;

    }
}
