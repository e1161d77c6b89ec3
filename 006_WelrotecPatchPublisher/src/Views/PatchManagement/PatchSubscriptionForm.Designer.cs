namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class PatchSubscriptionForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatchSubscriptionForm));
            this.groupControlNewPublish = new DevExpress.XtraEditors.GroupControl();
            this.panelUnsignedWarning = new DevExpress.XtraEditors.PanelControl();
            this.lblUnsignedWarningIcon = new DevExpress.XtraEditors.LabelControl();
            this.lblUnsignedWarning = new DevExpress.XtraEditors.LabelControl();
            this.textEditPatchedVersion = new DevExpress.XtraEditors.TextEdit();
            this.lblPatchVersion = new DevExpress.XtraEditors.LabelControl();
            this.lblThreadScore = new DevExpress.XtraEditors.LabelControl();
            this.lblCriticality = new DevExpress.XtraEditors.LabelControl();
            this.lblSAID = new DevExpress.XtraEditors.LabelControl();
            this.lblHeader = new DevExpress.XtraEditors.LabelControl();
            this.lblConnections = new DevExpress.XtraEditors.LabelControl();
            this.checkedComboEditConnections = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.lblPackageConfiguration = new DevExpress.XtraEditors.LabelControl();
            this.checkEditCustomNaming = new DevExpress.XtraEditors.CheckEdit();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditSilentParameters = new DevExpress.XtraEditors.CheckEdit();
            this.textEditSilentParameters = new DevExpress.XtraEditors.TextEdit();
            this.btnUnsubscribe = new DevExpress.XtraEditors.SimpleButton();
            this.lblSubscriptionStart = new DevExpress.XtraEditors.LabelControl();
            this.lblNoteText = new DevExpress.XtraEditors.LabelControl();
            this.lblNote = new DevExpress.XtraEditors.LabelControl();
            this.radioGroupTrigger = new Welrotec.PatchPublisher.Controls.Core.ASRadioGroup();
            this.radioGroupPublish = new Welrotec.PatchPublisher.Controls.Core.ASRadioGroup();
            this.radioGroupIntuneAssignments = new Welrotec.PatchPublisher.Controls.Core.ASRadioGroup();
            this.asLookUpEditThreatScore = new Welrotec.PatchPublisher.Controls.Core.ASLookUpEdit();
            this.asLookUpEditCriticality = new Welrotec.PatchPublisher.Controls.Core.ASLookUpEdit();
            this.asLookUpEditSAID = new Welrotec.PatchPublisher.Controls.Core.ASLookUpEdit();
            this.buttonManageIntuneAssignments = new DevExpress.XtraEditors.SimpleButton();
            this.buttonManageSCCMDeployments = new DevExpress.XtraEditors.SimpleButton();
            this.xtraScrollableControlForSubscribtion = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlNewPublish)).BeginInit();
            this.groupControlNewPublish.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPatchedVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.asLookUpEditThreatScore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.asLookUpEditCriticality.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.asLookUpEditSAID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelUnsignedWarning)).BeginInit();
            this.panelUnsignedWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboEditConnections.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCustomNaming.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSilentParameters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSilentParameters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupTrigger.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupPublish.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupIntuneAssignments.Properties)).BeginInit();
            this.xtraScrollableControlForSubscribtion.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControlNewPublish
            // 
            this.groupControlNewPublish.Appearance.BackColor = System.Drawing.Color.White;
            this.groupControlNewPublish.Appearance.Options.UseBackColor = true;
            this.groupControlNewPublish.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControlNewPublish.Controls.Add(this.textEditPatchedVersion);
            this.groupControlNewPublish.Controls.Add(this.asLookUpEditThreatScore);
            this.groupControlNewPublish.Controls.Add(this.asLookUpEditCriticality);
            this.groupControlNewPublish.Controls.Add(this.asLookUpEditSAID);
            this.groupControlNewPublish.Controls.Add(this.lblPatchVersion);
            this.groupControlNewPublish.Controls.Add(this.lblThreadScore);
            this.groupControlNewPublish.Controls.Add(this.lblCriticality);
            this.groupControlNewPublish.Controls.Add(this.lblSAID);
            this.groupControlNewPublish.Location = new System.Drawing.Point(23, 234);
            this.groupControlNewPublish.Name = "groupControlNewPublish";
            this.groupControlNewPublish.ShowCaption = false;
            this.groupControlNewPublish.Size = new System.Drawing.Size(569, 185);
            this.groupControlNewPublish.TabIndex = 0;
            // 
            // textEditPatchedVersion
            // 
            this.textEditPatchedVersion.Location = new System.Drawing.Point(298, 145);
            this.textEditPatchedVersion.Name = "textEditPatchedVersion";
            this.textEditPatchedVersion.Size = new System.Drawing.Size(223, 22);
            this.textEditPatchedVersion.TabIndex = 11;
            // 
            // asLookUpEditThreatScore
            // 
            this.asLookUpEditThreatScore.EditValue = "";
            this.asLookUpEditThreatScore.Location = new System.Drawing.Point(298, 103);
            this.asLookUpEditThreatScore.Name = "asLookUpEditThreatScore";
            this.asLookUpEditThreatScore.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.asLookUpEditThreatScore.Properties.NullText = "";
            this.asLookUpEditThreatScore.Size = new System.Drawing.Size(223, 22);
            this.asLookUpEditThreatScore.TabIndex = 10;
            // 
            // asLookUpEditCriticality
            // 
            this.asLookUpEditCriticality.EditValue = "";
            this.asLookUpEditCriticality.Location = new System.Drawing.Point(298, 62);
            this.asLookUpEditCriticality.Name = "asLookUpEditCriticality";
            this.asLookUpEditCriticality.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.asLookUpEditCriticality.Properties.NullText = "";
            this.asLookUpEditCriticality.Size = new System.Drawing.Size(223, 22);
            this.asLookUpEditCriticality.TabIndex = 9;
            // 
            // asLookUpEditSAID
            // 
            this.asLookUpEditSAID.EditValue = "";
            this.asLookUpEditSAID.Location = new System.Drawing.Point(298, 20);
            this.asLookUpEditSAID.Name = "asLookUpEditSAID";
            this.asLookUpEditSAID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.asLookUpEditSAID.Properties.NullText = "";
            this.asLookUpEditSAID.Size = new System.Drawing.Size(223, 22);
            this.asLookUpEditSAID.TabIndex = 8;
            // 
            // lblPatchVersion
            // 
            this.lblPatchVersion.Location = new System.Drawing.Point(34, 145);
            this.lblPatchVersion.Name = "lblPatchVersion";
            this.lblPatchVersion.Size = new System.Drawing.Size(178, 16);
            this.lblPatchVersion.TabIndex = 3;
            this.lblPatchVersion.Text = "Patched version is greater than";
            // 
            // lblThreadScore
            // 
            this.lblThreadScore.Location = new System.Drawing.Point(34, 103);
            this.lblThreadScore.Name = "lblThreadScore";
            this.lblThreadScore.Size = new System.Drawing.Size(161, 16);
            this.lblThreadScore.TabIndex = 2;
            this.lblThreadScore.Text = "Threat score is greater than";
            // 
            // lblCriticality
            // 
            this.lblCriticality.Location = new System.Drawing.Point(34, 62);
            this.lblCriticality.Name = "lblCriticality";
            this.lblCriticality.Size = new System.Drawing.Size(140, 16);
            this.lblCriticality.TabIndex = 1;
            this.lblCriticality.Text = "Criticality is greater than";
            // 
            // lblSAID
            // 
            this.lblSAID.Location = new System.Drawing.Point(34, 20);
            this.lblSAID.Name = "lblSAID";
            this.lblSAID.Size = new System.Drawing.Size(187, 16);
            this.lblSAID.TabIndex = 0;
            this.lblSAID.Text = "SAID CVSS score is greater than";
            // 
            // panelUnsignedWarning
            // 
            this.panelUnsignedWarning.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 244, 229);
            this.panelUnsignedWarning.Appearance.BorderColor = System.Drawing.Color.FromArgb(255, 193, 7);
            this.panelUnsignedWarning.Appearance.Options.UseBackColor = true;
            this.panelUnsignedWarning.Appearance.Options.UseBorderColor = true;
            this.panelUnsignedWarning.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.panelUnsignedWarning.Controls.Add(this.lblUnsignedWarningIcon);
            this.panelUnsignedWarning.Controls.Add(this.lblUnsignedWarning);
            this.panelUnsignedWarning.Location = new System.Drawing.Point(23, 15);
            this.panelUnsignedWarning.Name = "panelUnsignedWarning";
            this.panelUnsignedWarning.Padding = new System.Windows.Forms.Padding(10);
            this.panelUnsignedWarning.Size = new System.Drawing.Size(730, 65);
            this.panelUnsignedWarning.TabIndex = 0;
            this.panelUnsignedWarning.Visible = false;
            // 
            // lblUnsignedWarningIcon
            // 
            this.lblUnsignedWarningIcon.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblUnsignedWarningIcon.Appearance.ForeColor = System.Drawing.Color.FromArgb(255, 152, 0);
            this.lblUnsignedWarningIcon.Appearance.Options.UseFont = true;
            this.lblUnsignedWarningIcon.Appearance.Options.UseForeColor = true;
            this.lblUnsignedWarningIcon.Location = new System.Drawing.Point(13, 13);
            this.lblUnsignedWarningIcon.Name = "lblUnsignedWarningIcon";
            this.lblUnsignedWarningIcon.Size = new System.Drawing.Size(16, 24);
            this.lblUnsignedWarningIcon.TabIndex = 0;
            this.lblUnsignedWarningIcon.Text = "⚠";
            // 
            // lblUnsignedWarning
            // 
            this.lblUnsignedWarning.Appearance.ForeColor = System.Drawing.Color.FromArgb(102, 60, 0);
            this.lblUnsignedWarning.Appearance.Options.UseForeColor = true;
            this.lblUnsignedWarning.Appearance.Options.UseTextOptions = true;
            this.lblUnsignedWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblUnsignedWarning.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUnsignedWarning.Location = new System.Drawing.Point(40, 13);
            this.lblUnsignedWarning.Name = "lblUnsignedWarning";
            this.lblUnsignedWarning.Size = new System.Drawing.Size(670, 40);
            this.lblUnsignedWarning.TabIndex = 1;
            this.lblUnsignedWarning.Text = "The selected package is not digitally signed. Proceeding with an unsigned package may pose security risks.";
            // 
            // lblHeader
            // 
            this.lblHeader.Location = new System.Drawing.Point(23, 51);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(221, 16);
            this.lblHeader.TabIndex = 1;
            this.lblHeader.Text = "Patch Publisher Connections(Required)";
            // 
            // lblConnections
            // 
            this.lblConnections.Location = new System.Drawing.Point(23, 85);
            this.lblConnections.Name = "lblConnections";
            this.lblConnections.Size = new System.Drawing.Size(108, 16);
            this.lblConnections.TabIndex = 2;
            this.lblConnections.Text = "Select Connections";
            // 
            // checkedComboEditConnections
            // 
            this.checkedComboEditConnections.EditValue = "";
            this.checkedComboEditConnections.Location = new System.Drawing.Point(170, 82);
            this.checkedComboEditConnections.Name = "checkedComboEditConnections";
            this.checkedComboEditConnections.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkedComboEditConnections.Size = new System.Drawing.Size(310, 22);
            this.checkedComboEditConnections.TabIndex = 3;
            this.checkedComboEditConnections.EditValueChanged += new System.EventHandler(this.checkedComboEditConnections_EditValueChanged);
            // 
            // lblPackageConfiguration
            // 
            this.lblPackageConfiguration.Location = new System.Drawing.Point(26, 529);
            this.lblPackageConfiguration.Name = "lblPackageConfiguration";
            this.lblPackageConfiguration.Size = new System.Drawing.Size(127, 16);
            this.lblPackageConfiguration.TabIndex = 8;
            this.lblPackageConfiguration.Text = "Package Configuration";
            // 
            // checkEditCustomNaming
            // 
            this.checkEditCustomNaming.Location = new System.Drawing.Point(29, 557);
            this.checkEditCustomNaming.Name = "checkEditCustomNaming";
            this.checkEditCustomNaming.Properties.Caption = "Use Welrotec custom naming";
            this.checkEditCustomNaming.Size = new System.Drawing.Size(194, 24);
            this.checkEditCustomNaming.TabIndex = 9;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(543, 655);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(94, 29);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(661, 655);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(94, 29);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // checkEditSilentParameters
            // 
            this.checkEditSilentParameters.Location = new System.Drawing.Point(29, 599);
            this.checkEditSilentParameters.Name = "checkEditSilentParameters";
            this.checkEditSilentParameters.Properties.Caption = "Silent Parameters";
            this.checkEditSilentParameters.Size = new System.Drawing.Size(140, 24);
            this.checkEditSilentParameters.TabIndex = 12;
            this.checkEditSilentParameters.CheckedChanged += new System.EventHandler(this.checkEditSilentParameters_CheckedChanged);
            // 
            // textEditSilentParameters
            // 
            this.textEditSilentParameters.Location = new System.Drawing.Point(191, 598);
            this.textEditSilentParameters.Name = "textEditSilentParameters";
            this.textEditSilentParameters.Size = new System.Drawing.Size(432, 22);
            this.textEditSilentParameters.TabIndex = 13;
            // 
            // btnUnsubscribe
            // 
            this.btnUnsubscribe.Location = new System.Drawing.Point(429, 654);
            this.btnUnsubscribe.Name = "btnUnsubscribe";
            this.btnUnsubscribe.Size = new System.Drawing.Size(94, 29);
            this.btnUnsubscribe.TabIndex = 14;
            this.btnUnsubscribe.Text = "Unsubscribe";
            this.btnUnsubscribe.Visible = false;
            this.btnUnsubscribe.Click += new System.EventHandler(this.btnUnsubscribe_Click);
            // 
            // lblSubscriptionStart
            // 
            this.lblSubscriptionStart.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSubscriptionStart.Appearance.Options.UseFont = true;
            this.lblSubscriptionStart.AppearancePressed.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblSubscriptionStart.AppearancePressed.Options.UseFont = true;
            this.lblSubscriptionStart.Location = new System.Drawing.Point(16, 12);
            this.lblSubscriptionStart.Name = "lblSubscriptionStart";
            this.lblSubscriptionStart.Size = new System.Drawing.Size(151, 18);
            this.lblSubscriptionStart.TabIndex = 15;
            this.lblSubscriptionStart.Text = "lblSubscriptionStart";
            this.lblSubscriptionStart.Visible = false;
            // 
            // lblNoteText
            // 
            this.lblNoteText.Location = new System.Drawing.Point(70, 635);
            this.lblNoteText.Name = "lblNoteText";
            this.lblNoteText.Size = new System.Drawing.Size(301, 16);
            this.lblNoteText.TabIndex = 16;
            this.lblNoteText.Text = "Silent Parameters are not required for Mac package.";
            this.lblNoteText.Visible = false;
            // 
            // lblNote
            // 
            this.lblNote.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.lblNote.Appearance.Options.UseFont = true;
            this.lblNote.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNote.Location = new System.Drawing.Point(29, 635);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(35, 16);
            this.lblNote.TabIndex = 17;
            this.lblNote.Text = "Note:";
            this.lblNote.Visible = false;
            // 
            // radioGroupTrigger
            // 
            this.radioGroupTrigger.EditValue = "";
            this.radioGroupTrigger.Location = new System.Drawing.Point(24, 430);
            this.radioGroupTrigger.Name = "radioGroupTrigger";
            this.radioGroupTrigger.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.radioGroupTrigger.Properties.Appearance.Options.UseForeColor = true;
            this.radioGroupTrigger.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupTrigger.Properties.Columns = 1;
            this.radioGroupTrigger.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
            this.radioGroupTrigger.Size = new System.Drawing.Size(569, 79);
            this.radioGroupTrigger.TabIndex = 7;
            // 
            // radioGroupPublish
            // 
            this.radioGroupPublish.Location = new System.Drawing.Point(23, 145);
            this.radioGroupPublish.Name = "radioGroupPublish";
            this.radioGroupPublish.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.radioGroupPublish.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupPublish.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupPublish.Properties.Columns = 1;
            this.radioGroupPublish.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
            this.radioGroupPublish.Size = new System.Drawing.Size(569, 79);
            this.radioGroupPublish.TabIndex = 6;
            this.radioGroupPublish.SelectedIndexChanged += new System.EventHandler(this.radioGroupPublish_SelectedIndexChanged_1);
            // 
            // radioGroupIntuneAssignments
            // 
            this.radioGroupIntuneAssignments.Location = new System.Drawing.Point(23, 145);
            this.radioGroupIntuneAssignments.Name = "radioGroupIntuneAssignments";
            this.radioGroupIntuneAssignments.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.radioGroupIntuneAssignments.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupIntuneAssignments.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupIntuneAssignments.Properties.Columns = 1;
            this.radioGroupIntuneAssignments.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
            this.radioGroupIntuneAssignments.Size = new System.Drawing.Size(569, 175);
            this.radioGroupIntuneAssignments.TabIndex = 18;
            this.radioGroupIntuneAssignments.Visible = false;
            this.radioGroupIntuneAssignments.SelectedIndexChanged += new System.EventHandler(this.radioGroupIntuneAssignments_SelectedIndexChanged_1);
            // 
            // buttonManageIntuneAssignments
            // 
            this.buttonManageIntuneAssignments.Location = new System.Drawing.Point(486, 82);
            this.buttonManageIntuneAssignments.Name = "buttonManageIntuneAssignments";
            this.buttonManageIntuneAssignments.Size = new System.Drawing.Size(156, 22);
            this.buttonManageIntuneAssignments.TabIndex = 4;
            this.buttonManageIntuneAssignments.Text = "Manage Assignments";
            this.buttonManageIntuneAssignments.Visible = false;
            this.buttonManageIntuneAssignments.Click += new System.EventHandler(this.buttonManageIntuneAssignments_OnClick);
            // 
            // buttonManageSCCMDeployments
            // 
            this.buttonManageSCCMDeployments.Location = new System.Drawing.Point(486, 82);
            this.buttonManageSCCMDeployments.Name = "buttonManageSCCMDeployments";
            this.buttonManageSCCMDeployments.Size = new System.Drawing.Size(156, 22);
            this.buttonManageSCCMDeployments.TabIndex = 5;
            this.buttonManageSCCMDeployments.Text = "Manage Deployments";
            this.buttonManageSCCMDeployments.Visible = false;
            this.buttonManageSCCMDeployments.Click += new System.EventHandler(this.buttonManageSCCMDeployments_OnClick);
            // 
            // xtraScrollableControlForSubscribtion
            // 
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.lblNote);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.lblNoteText);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.lblSubscriptionStart);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.btnUnsubscribe);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.textEditSilentParameters);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.checkEditSilentParameters);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.btnCancel);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.btnSave);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.checkEditCustomNaming);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.lblPackageConfiguration);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.radioGroupTrigger);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.radioGroupPublish);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.radioGroupIntuneAssignments);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.buttonManageIntuneAssignments);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.buttonManageSCCMDeployments);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.checkedComboEditConnections);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.lblConnections);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.lblHeader);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.panelUnsignedWarning);
            this.xtraScrollableControlForSubscribtion.Controls.Add(this.groupControlNewPublish);
            this.xtraScrollableControlForSubscribtion.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControlForSubscribtion.Name = "xtraScrollableControlForSubscribtion";
            this.xtraScrollableControlForSubscribtion.Size = new System.Drawing.Size(800, 716);
            this.xtraScrollableControlForSubscribtion.TabIndex = 19;
            // 
            // PatchSubscriptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 726);
            this.Controls.Add(this.xtraScrollableControlForSubscribtion);
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Default;
            this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("PatchSubscriptionForm.IconOptions.Image")));
            this.Name = "PatchSubscriptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configure Subscription Form";
            ((System.ComponentModel.ISupportInitialize)(this.groupControlNewPublish)).EndInit();
            this.groupControlNewPublish.ResumeLayout(false);
            this.groupControlNewPublish.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPatchedVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.asLookUpEditThreatScore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.asLookUpEditCriticality.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.asLookUpEditSAID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelUnsignedWarning)).EndInit();
            this.panelUnsignedWarning.ResumeLayout(false);
            this.panelUnsignedWarning.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboEditConnections.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCustomNaming.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSilentParameters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSilentParameters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupTrigger.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupPublish.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupIntuneAssignments.Properties)).EndInit();
            this.xtraScrollableControlForSubscribtion.ResumeLayout(false);
            this.xtraScrollableControlForSubscribtion.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControlNewPublish;
        private DevExpress.XtraEditors.PanelControl panelUnsignedWarning;
        private DevExpress.XtraEditors.LabelControl lblUnsignedWarningIcon;
        private DevExpress.XtraEditors.LabelControl lblUnsignedWarning;
        private DevExpress.XtraEditors.LabelControl lblHeader;
        private DevExpress.XtraEditors.LabelControl lblConnections;
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboEditConnections;
        private DevExpress.XtraEditors.LabelControl lblPatchVersion;
        private DevExpress.XtraEditors.LabelControl lblThreadScore;
        private DevExpress.XtraEditors.LabelControl lblCriticality;
        private DevExpress.XtraEditors.LabelControl lblSAID;
        private Welrotec.PatchPublisher.Controls.Core.ASRadioGroup radioGroupPublish;
        private Welrotec.PatchPublisher.Controls.Core.ASRadioGroup radioGroupTrigger;
        private Welrotec.PatchPublisher.Controls.Core.ASRadioGroup radioGroupIntuneAssignments;
        private DevExpress.XtraEditors.LabelControl lblPackageConfiguration;
        private DevExpress.XtraEditors.CheckEdit checkEditCustomNaming;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.CheckEdit checkEditSilentParameters;
        private DevExpress.XtraEditors.TextEdit textEditSilentParameters;
        private Welrotec.PatchPublisher.Controls.Core.ASLookUpEdit asLookUpEditSAID;
        private Welrotec.PatchPublisher.Controls.Core.ASLookUpEdit asLookUpEditCriticality;
        private Welrotec.PatchPublisher.Controls.Core.ASLookUpEdit asLookUpEditThreatScore;
        private DevExpress.XtraEditors.TextEdit textEditPatchedVersion;
        private DevExpress.XtraEditors.SimpleButton btnUnsubscribe;
        private DevExpress.XtraEditors.LabelControl lblSubscriptionStart;
        private DevExpress.XtraEditors.LabelControl lblNoteText;
        private DevExpress.XtraEditors.LabelControl lblNote;
        private DevExpress.XtraEditors.SimpleButton buttonManageIntuneAssignments;
        private DevExpress.XtraEditors.SimpleButton buttonManageSCCMDeployments;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlForSubscribtion;
    }
}
