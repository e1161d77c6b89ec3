/*
 * Shows an opt-in dialog for a customer experience program and stores the user's answer through
 * RegistryService. The form's controls are built in InitializeComponent. Pressing OK writes three
 * values under one registry key and then closes the form. The hyperlink and Help button only open
 * external content and change no state.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welrotec.PatchPublisher.Infra;

namespace Welrotec.PatchPublisher.Views
{
    /// <summary>
    /// Customer experience improvement program opt-in dialog.
    /// </summary>
    public class UsageQualityControl : XtraForm
    {
        private System.ComponentModel.IContainer components;
        private PanelControl panelControl1;
        private LabelControl labelControl1;
        private HyperlinkLabelControl hyperlinkLabel;
        private RadioButton rbNo;
        private RadioButton rbYes;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonHelp;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private PictureEdit pictureEdit1;
        private LabelControl labelControl4;
        private SeparatorControl separatorControl1;
        private SeparatorControl separatorControl2;

        public UsageQualityControl()
        {
            InitializeComponent();
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // MemberCEIP is "1" only when rbYes is checked. The designer checks neither radio
            // button, so pressing OK without a choice stores "0", the same as choosing No.
            RegistryService.SetValue(@"Software\InstallShield\AdminStudio\UserSettings", "MemberCEIP", rbYes.Checked ? "1" : "0");
            // The reminder value is set to "0" on every OK, whichever answer was given.
            RegistryService.SetValue(@"Software\InstallShield\AdminStudio\UserSettings", "RemindCEIP", "0");
            // Stored as the decimal string of the current local time in 100-nanosecond ticks.
            RegistryService.SetValue(@"Software\InstallShield\AdminStudio\UserSettings", "LastRunCEIP", DateTime.Now.Ticks.ToString());
            Close();
        }
        private void hyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // e.Link is the href taken from the label's markup text.
            ProcessInvoker.OpenWebLink(e.Link);
        }

        private void simpleButtonHelp_Click(object sender, EventArgs e)
        {
            HelpService.ShowHelp("HelpFile", @"ashelplibrary/AdminStudioCEIP.htm");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UsageQualityControl));
            this.panelControl1 = new PanelControl();
            this.separatorControl2 = new SeparatorControl();
            this.labelControl4 = new LabelControl();
            this.separatorControl1 = new SeparatorControl();
            this.pictureEdit1 = new PictureEdit();
            this.labelControl3 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.simpleButtonHelp = new SimpleButton();
            this.simpleButtonOk = new SimpleButton();
            this.hyperlinkLabel = new HyperlinkLabelControl();
            this.rbNo = new RadioButton();
            this.rbYes = new RadioButton();
            this.labelControl1 = new LabelControl();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.separatorControl2)).BeginInit();
            ((ISupportInitialize)(this.separatorControl1)).BeginInit();
            ((ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.separatorControl2);
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.separatorControl1);
            this.panelControl1.Controls.Add(this.pictureEdit1);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.simpleButtonHelp);
            this.panelControl1.Controls.Add(this.simpleButtonOk);
            this.panelControl1.Controls.Add(this.hyperlinkLabel);
            this.panelControl1.Controls.Add(this.rbNo);
            this.panelControl1.Controls.Add(this.rbYes);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Location = new Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(544, 340);
            this.panelControl1.TabIndex = 0;
            // 
            // separatorControl2
            // 
            this.separatorControl2.BackColor = Color.Silver;
            this.separatorControl2.Location = new Point(12, 292);
            this.separatorControl2.Name = "separatorControl2";
            this.separatorControl2.Size = new Size(512, 1);
            this.separatorControl2.TabIndex = 22;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new Point(12, 0);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(206, 13);
            this.labelControl4.TabIndex = 21;
            this.labelControl4.Text = "Customer Experience Improvment Program";
            // 
            // separatorControl1
            // 
            this.separatorControl1.BackColor = Color.Silver;
            this.separatorControl1.Location = new Point(236, 8);
            this.separatorControl1.Name = "separatorControl1";
            this.separatorControl1.Size = new Size(288, 1);
            this.separatorControl1.TabIndex = 20;
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = Resources.AppIcon;
            this.pictureEdit1.Location = new Point(23, 30);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.AllowFocused = false;
            this.pictureEdit1.Properties.Appearance.BackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEdit1.Size = new Size(36, 36);
            this.pictureEdit1.TabIndex = 19;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new Point(105, 243);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(146, 13);
            this.labelControl3.TabIndex = 18;
            this.labelControl3.Text = "No, I don\'t wish to participate.";
            // 
            // labelControl2
            // 
            this.labelControl2.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new Point(107, 203);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(417, 26);
            this.labelControl2.TabIndex = 17;
            this.labelControl2.Text = "Yes, I am willing to participate anonymously in the Customer Experience Improvement Program. (Recommended)";
            // 
            // simpleButtonHelp
            // 
            this.simpleButtonHelp.Location = new Point(428, 308);
            this.simpleButtonHelp.Margin = new Padding(3, 2, 3, 2);
            this.simpleButtonHelp.Name = "simpleButtonHelp";
            this.simpleButtonHelp.Size = new Size(96, 24);
            this.simpleButtonHelp.TabIndex = 16;
            this.simpleButtonHelp.Text = "Help";
            this.simpleButtonHelp.Click += new EventHandler(this.simpleButtonHelp_Click);
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Location = new Point(315, 308);
            this.simpleButtonOk.Margin = new Padding(3, 2, 3, 2);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new Size(96, 24);
            this.simpleButtonOk.TabIndex = 8;
            this.simpleButtonOk.Text = "OK";
            this.simpleButtonOk.Click += new EventHandler(this.simpleButtonOk_Click);
            // 
            // hyperlinkLabel
            // 
            this.hyperlinkLabel.Location = new Point(85, 271);
            this.hyperlinkLabel.Name = "hyperlinkLabel";
            this.hyperlinkLabel.Size = new Size(317, 13);
            this.hyperlinkLabel.TabIndex = 4;
            this.hyperlinkLabel.Text = "<href=https://resources.vendor.example/web/www/landing/customer-experience-program.html>Read more about the Customer Experience Improvement Program</href>";
            this.hyperlinkLabel.HyperlinkClick += new HyperlinkClickEventHandler(this.hyperlinkLabel_HyperlinkClick);
            // 
            // rbNo
            // 
            this.rbNo.AutoSize = true;
            this.rbNo.Location = new Point(85, 243);
            this.rbNo.Name = "rbNo";
            this.rbNo.Size = new Size(14, 13);
            this.rbNo.TabIndex = 3;
            this.rbNo.TabStop = true;
            this.rbNo.UseVisualStyleBackColor = true;
            // 
            // rbYes
            // 
            this.rbYes.AutoSize = true;
            this.rbYes.Location = new Point(85, 208);
            this.rbYes.Name = "rbYes";
            this.rbYes.Size = new Size(14, 13);
            this.rbYes.TabIndex = 2;
            this.rbYes.TabStop = true;
            this.rbYes.UseVisualStyleBackColor = true;
            // 
            // labelControl1
            // 
            this.labelControl1.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new Point(85, 30);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(444, 156);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = resources.GetString("labelControl1.Text");
            // 
            // UsageQualityControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(543, 343);
            this.Controls.Add(this.panelControl1);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UsageQualityControl";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "AdminStudio";
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((ISupportInitialize)(this.separatorControl2)).EndInit();
            ((ISupportInitialize)(this.separatorControl1)).EndInit();
            ((ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }



        #endregion

    }
}
