namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class SAIDDetailsViewForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SAIDDetailsViewForm));
            this.xtraScrollableControlSAIDDetail = new DevExpress.XtraEditors.XtraScrollableControl();
            this.xtraScrollableSADetails = new DevExpress.XtraEditors.XtraScrollableControl();
            this.lblSADescriptionKeyValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSARatingReasonKeyValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSASolutionKeyHeaderText = new DevExpress.XtraEditors.LabelControl();
            this.lblSASolutionKeyValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSAExtendedSolutionKeyValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSACreditsKeyValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSAChangeLogKeyValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSAOriginalAdvisoryKeyHeaderText = new DevExpress.XtraEditors.LabelControl();
            this.lblSAOriginalAdvisoryKeyValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSAOtherReferencesKeyHeaderText = new DevExpress.XtraEditors.LabelControl();
            this.lblSAOtherReferencesKeyValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSADetailsTitle = new DevExpress.XtraEditors.LabelControl();
            this.xtraScrollableAffectedSoftware = new DevExpress.XtraEditors.XtraScrollableControl();
            this.lblAffectedSoftwareKeyValue = new DevExpress.XtraEditors.LabelControl();
            this.lblAffectedSoftwareTitle = new DevExpress.XtraEditors.LabelControl();
            this.xtraScrollableSASummary = new DevExpress.XtraEditors.XtraScrollableControl();
            this.lblGalmevikAdvisoryIdKey = new DevExpress.XtraEditors.LabelControl();
            this.lblGalmevikAdvisoryIdValue = new DevExpress.XtraEditors.LabelControl();
            this.lblGalmevikCreationDateKey = new DevExpress.XtraEditors.LabelControl();
            this.lblGalmevikCreationDateValue = new DevExpress.XtraEditors.LabelControl();
            this.lblCriticalityKey = new DevExpress.XtraEditors.LabelControl();
            this.lblCriticalityValue = new DevExpress.XtraEditors.LabelControl();
            this.pictureEditCriticality1 = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditCriticality2 = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditCriticality3 = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditCriticality4 = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditCriticality5 = new DevExpress.XtraEditors.PictureEdit();
            this.lblThreatScoreKey = new DevExpress.XtraEditors.LabelControl();
            this.lblThreatScoreValue = new DevExpress.XtraEditors.LabelControl();
            this.lblImpactKey = new DevExpress.XtraEditors.LabelControl();
            this.lblImpactValue = new DevExpress.XtraEditors.LabelControl();
            this.lblWhereKey = new DevExpress.XtraEditors.LabelControl();
            this.lblWhereValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSolutionStatusKey = new DevExpress.XtraEditors.LabelControl();
            this.lblSolutionStatusValue = new DevExpress.XtraEditors.LabelControl();
            this.lblGalmevikCVSS4Key = new DevExpress.XtraEditors.LabelControl();
            this.lblGalmevikCVSS4Value = new DevExpress.XtraEditors.LabelControl();
            this.lblGalmevikCVSS3Key = new DevExpress.XtraEditors.LabelControl();
            this.lblGalmevikCVSS3Value = new DevExpress.XtraEditors.LabelControl();
            this.lblGalmevikCVSS2Key = new DevExpress.XtraEditors.LabelControl();
            this.lblGalmevikCVSS2Value = new DevExpress.XtraEditors.LabelControl();
            this.lblCVEReferenceKey = new DevExpress.XtraEditors.LabelControl();
            this.lblCVEReferenceValue = new DevExpress.XtraEditors.LabelControl();
            this.stackPanelLanguageFlag = new DevExpress.Utils.Layout.StackPanel();
            this.pictureEditEnglishFlag = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditDanishFlag = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditGermanFlag = new DevExpress.XtraEditors.PictureEdit();
            this.lblGalmevikAdvisorySummaryTitle = new DevExpress.XtraEditors.LabelControl();
            this.xtraScrollableControlSAIDDetail.SuspendLayout();
            this.xtraScrollableSADetails.SuspendLayout();
            this.xtraScrollableAffectedSoftware.SuspendLayout();
            this.xtraScrollableSASummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCriticality1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCriticality2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCriticality3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCriticality4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCriticality5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanelLanguageFlag)).BeginInit();
            this.stackPanelLanguageFlag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditEnglishFlag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditDanishFlag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditGermanFlag.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraScrollableControlSAIDDetail
            // 
            this.xtraScrollableControlSAIDDetail.Controls.Add(this.xtraScrollableSADetails);
            this.xtraScrollableControlSAIDDetail.Controls.Add(this.lblSADetailsTitle);
            this.xtraScrollableControlSAIDDetail.Controls.Add(this.xtraScrollableAffectedSoftware);
            this.xtraScrollableControlSAIDDetail.Controls.Add(this.lblAffectedSoftwareTitle);
            this.xtraScrollableControlSAIDDetail.Controls.Add(this.xtraScrollableSASummary);
            this.xtraScrollableControlSAIDDetail.Controls.Add(this.lblGalmevikAdvisorySummaryTitle);
            this.xtraScrollableControlSAIDDetail.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControlSAIDDetail.Name = "xtraScrollableControl1";
            this.xtraScrollableControlSAIDDetail.Size = new System.Drawing.Size(1209, 821);
            this.xtraScrollableControlSAIDDetail.TabIndex = 37;
            // 
            // xtraScrollableSADetails
            // 
            this.xtraScrollableSADetails.Appearance.BackColor = System.Drawing.Color.White;
            this.xtraScrollableSADetails.Appearance.BorderColor = System.Drawing.Color.Black;
            this.xtraScrollableSADetails.Appearance.Options.UseBackColor = true;
            this.xtraScrollableSADetails.Appearance.Options.UseBorderColor = true;
            this.xtraScrollableSADetails.Controls.Add(this.lblSADescriptionKeyValue);
            this.xtraScrollableSADetails.Controls.Add(this.lblSARatingReasonKeyValue);
            this.xtraScrollableSADetails.Controls.Add(this.lblSASolutionKeyHeaderText);
            this.xtraScrollableSADetails.Controls.Add(this.lblSASolutionKeyValue);
            this.xtraScrollableSADetails.Controls.Add(this.lblSAExtendedSolutionKeyValue);
            this.xtraScrollableSADetails.Controls.Add(this.lblSACreditsKeyValue);
            this.xtraScrollableSADetails.Controls.Add(this.lblSAChangeLogKeyValue);
            this.xtraScrollableSADetails.Controls.Add(this.lblSAOriginalAdvisoryKeyHeaderText);
            this.xtraScrollableSADetails.Controls.Add(this.lblSAOriginalAdvisoryKeyValue);
            this.xtraScrollableSADetails.Controls.Add(this.lblSAOtherReferencesKeyHeaderText);
            this.xtraScrollableSADetails.Controls.Add(this.lblSAOtherReferencesKeyValue);
            this.xtraScrollableSADetails.Location = new System.Drawing.Point(29, 569);
            this.xtraScrollableSADetails.Margin = new System.Windows.Forms.Padding(5);
            this.xtraScrollableSADetails.Name = "xtraScrollableSADetails";
            this.xtraScrollableSADetails.Size = new System.Drawing.Size(1130, 904);
            this.xtraScrollableSADetails.TabIndex = 37;
            // 
            // lblSADescriptionKeyValue
            // 
            this.lblSADescriptionKeyValue.AllowHtmlString = true;
            this.lblSADescriptionKeyValue.Appearance.Options.UseTextOptions = true;
            this.lblSADescriptionKeyValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSADescriptionKeyValue.Location = new System.Drawing.Point(34, 20);
            this.lblSADescriptionKeyValue.Name = "lblSADescriptionKeyValue";
            this.lblSADescriptionKeyValue.Size = new System.Drawing.Size(0, 0);
            this.lblSADescriptionKeyValue.TabIndex = 23;
            // 
            // lblSARatingReasonKeyValue
            // 
            this.lblSARatingReasonKeyValue.AllowHtmlString = true;
            this.lblSARatingReasonKeyValue.Appearance.Options.UseTextOptions = true;
            this.lblSARatingReasonKeyValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSARatingReasonKeyValue.Location = new System.Drawing.Point(34, 40);
            this.lblSARatingReasonKeyValue.Name = "lblSARatingReasonKeyValue";
            this.lblSARatingReasonKeyValue.Size = new System.Drawing.Size(0, 0);
            this.lblSARatingReasonKeyValue.TabIndex = 28;
            // 
            // lblSASolutionKeyHeaderText
            // 
            this.lblSASolutionKeyHeaderText.AllowHtmlString = true;
            this.lblSASolutionKeyHeaderText.Appearance.Options.UseTextOptions = true;
            this.lblSASolutionKeyHeaderText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSASolutionKeyHeaderText.Location = new System.Drawing.Point(34, 120);
            this.lblSASolutionKeyHeaderText.Name = "lblSASolutionKeyHeaderText";
            this.lblSASolutionKeyHeaderText.Size = new System.Drawing.Size(0, 0);
            this.lblSASolutionKeyHeaderText.TabIndex = 24;
            // 
            // lblSASolutionKeyValue
            // 
            this.lblSASolutionKeyValue.AllowHtmlString = true;
            this.lblSASolutionKeyValue.Appearance.Options.UseTextOptions = true;
            this.lblSASolutionKeyValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSASolutionKeyValue.Location = new System.Drawing.Point(34, 120);
            this.lblSASolutionKeyValue.Name = "lblSASolutionKeyValue";
            this.lblSASolutionKeyValue.Size = new System.Drawing.Size(0, 0);
            this.lblSASolutionKeyValue.TabIndex = 24;
            // 
            // lblSAExtendedSolutionKeyValue
            // 
            this.lblSAExtendedSolutionKeyValue.AllowHtmlString = true;
            this.lblSAExtendedSolutionKeyValue.Appearance.Options.UseTextOptions = true;
            this.lblSAExtendedSolutionKeyValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSAExtendedSolutionKeyValue.Location = new System.Drawing.Point(34, 130);
            this.lblSAExtendedSolutionKeyValue.Name = "lblSAExtendedSolutionKeyValue";
            this.lblSAExtendedSolutionKeyValue.Size = new System.Drawing.Size(0, 0);
            this.lblSAExtendedSolutionKeyValue.TabIndex = 29;
            // 
            // lblSACreditsKeyValue
            // 
            this.lblSACreditsKeyValue.AllowHtmlString = true;
            this.lblSACreditsKeyValue.Appearance.Options.UseTextOptions = true;
            this.lblSACreditsKeyValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSACreditsKeyValue.Location = new System.Drawing.Point(34, 220);
            this.lblSACreditsKeyValue.Name = "lblSACreditsKeyValue";
            this.lblSACreditsKeyValue.Size = new System.Drawing.Size(0, 0);
            this.lblSACreditsKeyValue.TabIndex = 25;
            // 
            // lblSAChangeLogKeyValue
            // 
            this.lblSAChangeLogKeyValue.AllowHtmlString = true;
            this.lblSAChangeLogKeyValue.Appearance.Options.UseTextOptions = true;
            this.lblSAChangeLogKeyValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSAChangeLogKeyValue.Location = new System.Drawing.Point(34, 230);
            this.lblSAChangeLogKeyValue.Name = "lblSAChangeLogKeyValue";
            this.lblSAChangeLogKeyValue.Size = new System.Drawing.Size(0, 0);
            this.lblSAChangeLogKeyValue.TabIndex = 30;
            // 
            // lblSAOriginalAdvisoryKeyHeaderText
            // 
            this.lblSAOriginalAdvisoryKeyHeaderText.AllowHtmlString = true;
            this.lblSAOriginalAdvisoryKeyHeaderText.Appearance.Options.UseTextOptions = true;
            this.lblSAOriginalAdvisoryKeyHeaderText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSAOriginalAdvisoryKeyHeaderText.Location = new System.Drawing.Point(34, 320);
            this.lblSAOriginalAdvisoryKeyHeaderText.Name = "lblSAOriginalAdvisoryKeyHeaderText";
            this.lblSAOriginalAdvisoryKeyHeaderText.Size = new System.Drawing.Size(0, 0);
            this.lblSAOriginalAdvisoryKeyHeaderText.TabIndex = 26;
            // 
            // lblSAOriginalAdvisoryKeyValue
            // 
            this.lblSAOriginalAdvisoryKeyValue.AllowHtmlString = true;
            this.lblSAOriginalAdvisoryKeyValue.Appearance.Options.UseTextOptions = true;
            this.lblSAOriginalAdvisoryKeyValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSAOriginalAdvisoryKeyValue.Location = new System.Drawing.Point(34, 320);
            this.lblSAOriginalAdvisoryKeyValue.Name = "lblSAOriginalAdvisoryKeyValue";
            this.lblSAOriginalAdvisoryKeyValue.Size = new System.Drawing.Size(0, 0);
            this.lblSAOriginalAdvisoryKeyValue.TabIndex = 26;
            // 
            // lblSAOtherReferencesKeyHeaderText
            // 
            this.lblSAOtherReferencesKeyHeaderText.AllowHtmlString = true;
            this.lblSAOtherReferencesKeyHeaderText.Appearance.Options.UseTextOptions = true;
            this.lblSAOtherReferencesKeyHeaderText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSAOtherReferencesKeyHeaderText.Location = new System.Drawing.Point(34, 330);
            this.lblSAOtherReferencesKeyHeaderText.Name = "lblSAOtherReferencesKeyHeaderText";
            this.lblSAOtherReferencesKeyHeaderText.Size = new System.Drawing.Size(0, 0);
            this.lblSAOtherReferencesKeyHeaderText.TabIndex = 31;
            // 
            // lblSAOtherReferencesKeyValue
            // 
            this.lblSAOtherReferencesKeyValue.AllowHtmlString = true;
            this.lblSAOtherReferencesKeyValue.Appearance.Options.UseTextOptions = true;
            this.lblSAOtherReferencesKeyValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSAOtherReferencesKeyValue.Location = new System.Drawing.Point(34, 330);
            this.lblSAOtherReferencesKeyValue.Name = "lblSAOtherReferencesKeyValue";
            this.lblSAOtherReferencesKeyValue.Size = new System.Drawing.Size(0, 0);
            this.lblSAOtherReferencesKeyValue.TabIndex = 31;
            // 
            // lblSADetailsTitle
            // 
            this.lblSADetailsTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSADetailsTitle.Appearance.Options.UseFont = true;
            this.lblSADetailsTitle.AppearancePressed.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblSADetailsTitle.AppearancePressed.Options.UseFont = true;
            this.lblSADetailsTitle.Location = new System.Drawing.Point(29, 549);
            this.lblSADetailsTitle.Name = "lblSADetailsTitle";
            this.lblSADetailsTitle.Size = new System.Drawing.Size(186, 18);
            this.lblSADetailsTitle.TabIndex = 39;
            this.lblSADetailsTitle.Text = "Galmevik Advisory Details";
            // 
            // xtraScrollableAffectedSoftware
            // 
            this.xtraScrollableAffectedSoftware.Appearance.BackColor = System.Drawing.Color.White;
            this.xtraScrollableAffectedSoftware.Appearance.BorderColor = System.Drawing.Color.Black;
            this.xtraScrollableAffectedSoftware.Appearance.Options.UseBackColor = true;
            this.xtraScrollableAffectedSoftware.Appearance.Options.UseBorderColor = true;
            this.xtraScrollableAffectedSoftware.Controls.Add(this.lblAffectedSoftwareKeyValue);
            this.xtraScrollableAffectedSoftware.Location = new System.Drawing.Point(29, 414);
            this.xtraScrollableAffectedSoftware.Margin = new System.Windows.Forms.Padding(5);
            this.xtraScrollableAffectedSoftware.Name = "xtraScrollableAffectedSoftware";
            this.xtraScrollableAffectedSoftware.Size = new System.Drawing.Size(1130, 124);
            this.xtraScrollableAffectedSoftware.TabIndex = 36;
            // 
            // lblAffectedSoftwareKeyValue
            // 
            this.lblAffectedSoftwareKeyValue.AllowHtmlString = true;
            this.lblAffectedSoftwareKeyValue.Appearance.Options.UseTextOptions = true;
            this.lblAffectedSoftwareKeyValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAffectedSoftwareKeyValue.Location = new System.Drawing.Point(34, 0);
            this.lblAffectedSoftwareKeyValue.Name = "lblAffectedSoftwareKeyValue";
            this.lblAffectedSoftwareKeyValue.Size = new System.Drawing.Size(0, 0);
            this.lblAffectedSoftwareKeyValue.TabIndex = 27;
            // 
            // lblAffectedSoftwareTitle
            // 
            this.lblAffectedSoftwareTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAffectedSoftwareTitle.Appearance.Options.UseFont = true;
            this.lblAffectedSoftwareTitle.AppearancePressed.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblAffectedSoftwareTitle.AppearancePressed.Options.UseFont = true;
            this.lblAffectedSoftwareTitle.Location = new System.Drawing.Point(29, 394);
            this.lblAffectedSoftwareTitle.Name = "lblAffectedSoftwareTitle";
            this.lblAffectedSoftwareTitle.Size = new System.Drawing.Size(136, 18);
            this.lblAffectedSoftwareTitle.TabIndex = 38;
            this.lblAffectedSoftwareTitle.Text = "Affected Software";
            // 
            // xtraScrollableSASummary
            // 
            this.xtraScrollableSASummary.Appearance.BackColor = System.Drawing.Color.White;
            this.xtraScrollableSASummary.Appearance.BorderColor = System.Drawing.Color.Black;
            this.xtraScrollableSASummary.Appearance.Options.UseBackColor = true;
            this.xtraScrollableSASummary.Appearance.Options.UseBorderColor = true;
            this.xtraScrollableSASummary.Controls.Add(this.lblGalmevikAdvisoryIdKey);
            this.xtraScrollableSASummary.Controls.Add(this.lblGalmevikAdvisoryIdValue);
            this.xtraScrollableSASummary.Controls.Add(this.lblGalmevikCreationDateKey);
            this.xtraScrollableSASummary.Controls.Add(this.lblGalmevikCreationDateValue);
            this.xtraScrollableSASummary.Controls.Add(this.lblCriticalityKey);
            this.xtraScrollableSASummary.Controls.Add(this.lblCriticalityValue);
            this.xtraScrollableSASummary.Controls.Add(this.pictureEditCriticality1);
            this.xtraScrollableSASummary.Controls.Add(this.pictureEditCriticality2);
            this.xtraScrollableSASummary.Controls.Add(this.pictureEditCriticality3);
            this.xtraScrollableSASummary.Controls.Add(this.pictureEditCriticality4);
            this.xtraScrollableSASummary.Controls.Add(this.pictureEditCriticality5);
            this.xtraScrollableSASummary.Controls.Add(this.lblThreatScoreKey);
            this.xtraScrollableSASummary.Controls.Add(this.lblThreatScoreValue);
            this.xtraScrollableSASummary.Controls.Add(this.lblImpactKey);
            this.xtraScrollableSASummary.Controls.Add(this.lblImpactValue);
            this.xtraScrollableSASummary.Controls.Add(this.lblWhereKey);
            this.xtraScrollableSASummary.Controls.Add(this.lblWhereValue);
            this.xtraScrollableSASummary.Controls.Add(this.lblSolutionStatusKey);
            this.xtraScrollableSASummary.Controls.Add(this.lblSolutionStatusValue);
            this.xtraScrollableSASummary.Controls.Add(this.lblGalmevikCVSS4Key);
            this.xtraScrollableSASummary.Controls.Add(this.lblGalmevikCVSS4Value);
            this.xtraScrollableSASummary.Controls.Add(this.lblGalmevikCVSS3Key);
            this.xtraScrollableSASummary.Controls.Add(this.lblGalmevikCVSS3Value);
            this.xtraScrollableSASummary.Controls.Add(this.lblGalmevikCVSS2Key);
            this.xtraScrollableSASummary.Controls.Add(this.lblGalmevikCVSS2Value);
            this.xtraScrollableSASummary.Controls.Add(this.lblCVEReferenceKey);
            this.xtraScrollableSASummary.Controls.Add(this.lblCVEReferenceValue);
            this.xtraScrollableSASummary.Controls.Add(this.stackPanelLanguageFlag);
            this.xtraScrollableSASummary.Location = new System.Drawing.Point(29, 26);
            this.xtraScrollableSASummary.Margin = new System.Windows.Forms.Padding(5);
            this.xtraScrollableSASummary.Name = "xtraScrollableSASummary";
            this.xtraScrollableSASummary.Size = new System.Drawing.Size(1130, 357);
            this.xtraScrollableSASummary.TabIndex = 34;
            // 
            // lblGalmevikAdvisoryIdKey
            // 
            this.lblGalmevikAdvisoryIdKey.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblGalmevikAdvisoryIdKey.Appearance.Options.UseFont = true;
            this.lblGalmevikAdvisoryIdKey.Appearance.Options.UseTextOptions = true;
            this.lblGalmevikAdvisoryIdKey.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblGalmevikAdvisoryIdKey.Location = new System.Drawing.Point(34, 20);
            this.lblGalmevikAdvisoryIdKey.Name = "lblGalmevikAdvisoryIdKey";
            this.lblGalmevikAdvisoryIdKey.Size = new System.Drawing.Size(135, 16);
            this.lblGalmevikAdvisoryIdKey.TabIndex = 2;
            this.lblGalmevikAdvisoryIdKey.Text = "Galmevik Advisory ID: ";
            // 
            // lblGalmevikAdvisoryIdValue
            // 
            this.lblGalmevikAdvisoryIdValue.Location = new System.Drawing.Point(250, 20);
            this.lblGalmevikAdvisoryIdValue.Name = "lblGalmevikAdvisoryIdValue";
            this.lblGalmevikAdvisoryIdValue.Size = new System.Drawing.Size(0, 16);
            this.lblGalmevikAdvisoryIdValue.TabIndex = 3;
            // 
            // lblGalmevikCreationDateKey
            // 
            this.lblGalmevikCreationDateKey.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblGalmevikCreationDateKey.Appearance.Options.UseFont = true;
            this.lblGalmevikCreationDateKey.Appearance.Options.UseTextOptions = true;
            this.lblGalmevikCreationDateKey.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblGalmevikCreationDateKey.Location = new System.Drawing.Point(34, 50);
            this.lblGalmevikCreationDateKey.Name = "lblGalmevikCreationDateKey";
            this.lblGalmevikCreationDateKey.Size = new System.Drawing.Size(95, 16);
            this.lblGalmevikCreationDateKey.TabIndex = 4;
            this.lblGalmevikCreationDateKey.Text = "Creation Date: ";
            // 
            // lblGalmevikCreationDateValue
            // 
            this.lblGalmevikCreationDateValue.Location = new System.Drawing.Point(250, 50);
            this.lblGalmevikCreationDateValue.Name = "lblGalmevikCreationDateValue";
            this.lblGalmevikCreationDateValue.Size = new System.Drawing.Size(0, 16);
            this.lblGalmevikCreationDateValue.TabIndex = 5;
            // 
            // lblCriticalityKey
            // 
            this.lblCriticalityKey.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblCriticalityKey.Appearance.Options.UseFont = true;
            this.lblCriticalityKey.Appearance.Options.UseTextOptions = true;
            this.lblCriticalityKey.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCriticalityKey.Location = new System.Drawing.Point(34, 80);
            this.lblCriticalityKey.Name = "lblCriticalityKey";
            this.lblCriticalityKey.Size = new System.Drawing.Size(66, 16);
            this.lblCriticalityKey.TabIndex = 6;
            this.lblCriticalityKey.Text = "Criticality: ";
            // 
            // lblCriticalityValue
            // 
            this.lblCriticalityValue.Location = new System.Drawing.Point(300, 80);
            this.lblCriticalityValue.Name = "lblCriticalityValue";
            this.lblCriticalityValue.Size = new System.Drawing.Size(0, 16);
            this.lblCriticalityValue.TabIndex = 7;
            // 
            // pictureEditCriticality1
            // 
            this.pictureEditCriticality1.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.critlow_1;
            this.pictureEditCriticality1.Location = new System.Drawing.Point(235, 58);
            this.pictureEditCriticality1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEditCriticality1.Name = "pictureEditCriticality1";
            this.pictureEditCriticality1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditCriticality1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEditCriticality1.Size = new System.Drawing.Size(65, 28);
            this.pictureEditCriticality1.TabIndex = 0;
            this.pictureEditCriticality1.Visible = false;
            // 
            // pictureEditCriticality2
            // 
            this.pictureEditCriticality2.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.critlow_2;
            this.pictureEditCriticality2.Location = new System.Drawing.Point(235, 58);
            this.pictureEditCriticality2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEditCriticality2.Name = "pictureEditCriticality2";
            this.pictureEditCriticality2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditCriticality2.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEditCriticality2.Size = new System.Drawing.Size(65, 28);
            this.pictureEditCriticality2.TabIndex = 1;
            this.pictureEditCriticality2.Visible = false;
            // 
            // pictureEditCriticality3
            // 
            this.pictureEditCriticality3.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.critlow_3;
            this.pictureEditCriticality3.Location = new System.Drawing.Point(235, 58);
            this.pictureEditCriticality3.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEditCriticality3.Name = "pictureEditCriticality3";
            this.pictureEditCriticality3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditCriticality3.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEditCriticality3.Size = new System.Drawing.Size(65, 28);
            this.pictureEditCriticality3.TabIndex = 2;
            this.pictureEditCriticality3.Visible = false;
            // 
            // pictureEditCriticality4
            // 
            this.pictureEditCriticality4.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.critlow_4;
            this.pictureEditCriticality4.Location = new System.Drawing.Point(235, 58);
            this.pictureEditCriticality4.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEditCriticality4.Name = "pictureEditCriticality4";
            this.pictureEditCriticality4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditCriticality4.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEditCriticality4.Size = new System.Drawing.Size(65, 28);
            this.pictureEditCriticality4.TabIndex = 3;
            this.pictureEditCriticality4.Visible = false;
            // 
            // pictureEditCriticality5
            // 
            this.pictureEditCriticality5.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.critlow_5;
            this.pictureEditCriticality5.Location = new System.Drawing.Point(235, 58);
            this.pictureEditCriticality5.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEditCriticality5.Name = "pictureEditCriticality5";
            this.pictureEditCriticality5.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditCriticality5.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEditCriticality5.Size = new System.Drawing.Size(65, 28);
            this.pictureEditCriticality5.TabIndex = 4;
            this.pictureEditCriticality5.Visible = false;
            // 
            // lblThreatScoreKey
            // 
            this.lblThreatScoreKey.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblThreatScoreKey.Appearance.Options.UseFont = true;
            this.lblThreatScoreKey.Appearance.Options.UseTextOptions = true;
            this.lblThreatScoreKey.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblThreatScoreKey.Location = new System.Drawing.Point(34, 110);
            this.lblThreatScoreKey.Name = "lblThreatScoreKey";
            this.lblThreatScoreKey.Size = new System.Drawing.Size(89, 16);
            this.lblThreatScoreKey.TabIndex = 9;
            this.lblThreatScoreKey.Text = "Threat Score: ";
            // 
            // lblThreatScoreValue
            // 
            this.lblThreatScoreValue.Location = new System.Drawing.Point(250, 110);
            this.lblThreatScoreValue.Name = "lblThreatScoreValue";
            this.lblThreatScoreValue.Size = new System.Drawing.Size(0, 16);
            this.lblThreatScoreValue.TabIndex = 10;
            // 
            // lblImpactKey
            // 
            this.lblImpactKey.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblImpactKey.Appearance.Options.UseFont = true;
            this.lblImpactKey.Appearance.Options.UseTextOptions = true;
            this.lblImpactKey.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblImpactKey.Location = new System.Drawing.Point(34, 140);
            this.lblImpactKey.Name = "lblImpactKey";
            this.lblImpactKey.Size = new System.Drawing.Size(50, 16);
            this.lblImpactKey.TabIndex = 11;
            this.lblImpactKey.Text = "Impact: ";
            // 
            // lblImpactValue
            // 
            this.lblImpactValue.Appearance.Options.UseTextOptions = true;
            this.lblImpactValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblImpactValue.Location = new System.Drawing.Point(250, 140);
            this.lblImpactValue.Name = "lblImpactValue";
            this.lblImpactValue.Size = new System.Drawing.Size(0, 0);
            this.lblImpactValue.TabIndex = 12;
            // 
            // lblWhereKey
            // 
            this.lblWhereKey.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblWhereKey.Appearance.Options.UseFont = true;
            this.lblWhereKey.Appearance.Options.UseTextOptions = true;
            this.lblWhereKey.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblWhereKey.Location = new System.Drawing.Point(34, 170);
            this.lblWhereKey.Name = "lblWhereKey";
            this.lblWhereKey.Size = new System.Drawing.Size(48, 16);
            this.lblWhereKey.TabIndex = 13;
            this.lblWhereKey.Text = "Where: ";
            // 
            // lblWhereValue
            // 
            this.lblWhereValue.Location = new System.Drawing.Point(250, 170);
            this.lblWhereValue.Name = "lblWhereValue";
            this.lblWhereValue.Size = new System.Drawing.Size(0, 16);
            this.lblWhereValue.TabIndex = 14;
            // 
            // lblSolutionStatusKey
            // 
            this.lblSolutionStatusKey.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSolutionStatusKey.Appearance.Options.UseFont = true;
            this.lblSolutionStatusKey.Appearance.Options.UseTextOptions = true;
            this.lblSolutionStatusKey.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSolutionStatusKey.Location = new System.Drawing.Point(34, 200);
            this.lblSolutionStatusKey.Name = "lblSolutionStatusKey";
            this.lblSolutionStatusKey.Size = new System.Drawing.Size(104, 16);
            this.lblSolutionStatusKey.TabIndex = 15;
            this.lblSolutionStatusKey.Text = "Solution Status: ";
            // 
            // lblSolutionStatusValue
            // 
            this.lblSolutionStatusValue.Location = new System.Drawing.Point(250, 200);
            this.lblSolutionStatusValue.Name = "lblSolutionStatusValue";
            this.lblSolutionStatusValue.Size = new System.Drawing.Size(0, 16);
            this.lblSolutionStatusValue.TabIndex = 16;
            // 
            // lblGalmevikCVSS4Key
            // 
            this.lblGalmevikCVSS4Key.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblGalmevikCVSS4Key.Appearance.Options.UseFont = true;
            this.lblGalmevikCVSS4Key.Appearance.Options.UseTextOptions = true;
            this.lblGalmevikCVSS4Key.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblGalmevikCVSS4Key.Location = new System.Drawing.Point(34, 260);
            this.lblGalmevikCVSS4Key.Name = "lblGalmevikCVSS4Key";
            this.lblGalmevikCVSS4Key.Size = new System.Drawing.Size(148, 16);
            this.lblGalmevikCVSS4Key.TabIndex = 34;
            this.lblGalmevikCVSS4Key.Text = "Galmevik CVSS4 Scores: ";
            this.lblGalmevikCVSS4Key.Visible = false;
            // 
            // lblGalmevikCVSS4Value
            // 
            this.lblGalmevikCVSS4Value.Location = new System.Drawing.Point(250, 260);
            this.lblGalmevikCVSS4Value.Name = "lblGalmevikCVSS4Value";
            this.lblGalmevikCVSS4Value.Size = new System.Drawing.Size(0, 16);
            this.lblGalmevikCVSS4Value.TabIndex = 35;
            // 
            // lblGalmevikCVSS3Key
            // 
            this.lblGalmevikCVSS3Key.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblGalmevikCVSS3Key.Appearance.Options.UseFont = true;
            this.lblGalmevikCVSS3Key.Appearance.Options.UseTextOptions = true;
            this.lblGalmevikCVSS3Key.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblGalmevikCVSS3Key.Location = new System.Drawing.Point(34, 260);
            this.lblGalmevikCVSS3Key.Name = "lblGalmevikCVSS3Key";
            this.lblGalmevikCVSS3Key.Size = new System.Drawing.Size(148, 16);
            this.lblGalmevikCVSS3Key.TabIndex = 17;
            this.lblGalmevikCVSS3Key.Text = "Galmevik CVSS3 Scores: ";
            this.lblGalmevikCVSS3Key.Visible = false;
            // 
            // lblGalmevikCVSS3Value
            // 
            this.lblGalmevikCVSS3Value.Location = new System.Drawing.Point(250, 260);
            this.lblGalmevikCVSS3Value.Name = "lblGalmevikCVSS3Value";
            this.lblGalmevikCVSS3Value.Size = new System.Drawing.Size(0, 16);
            this.lblGalmevikCVSS3Value.TabIndex = 18;
            // 
            // lblGalmevikCVSS2Key
            // 
            this.lblGalmevikCVSS2Key.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblGalmevikCVSS2Key.Appearance.Options.UseFont = true;
            this.lblGalmevikCVSS2Key.Appearance.Options.UseTextOptions = true;
            this.lblGalmevikCVSS2Key.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblGalmevikCVSS2Key.Location = new System.Drawing.Point(34, 260);
            this.lblGalmevikCVSS2Key.Name = "lblGalmevikCVSS2Key";
            this.lblGalmevikCVSS2Key.Size = new System.Drawing.Size(148, 16);
            this.lblGalmevikCVSS2Key.TabIndex = 19;
            this.lblGalmevikCVSS2Key.Text = "Galmevik CVSS2 Scores: ";
            this.lblGalmevikCVSS2Key.Visible = false;
            // 
            // lblGalmevikCVSS2Value
            // 
            this.lblGalmevikCVSS2Value.Location = new System.Drawing.Point(250, 260);
            this.lblGalmevikCVSS2Value.Name = "lblGalmevikCVSS2Value";
            this.lblGalmevikCVSS2Value.Size = new System.Drawing.Size(0, 16);
            this.lblGalmevikCVSS2Value.TabIndex = 20;
            // 
            // lblCVEReferenceKey
            // 
            this.lblCVEReferenceKey.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblCVEReferenceKey.Appearance.Options.UseFont = true;
            this.lblCVEReferenceKey.Appearance.Options.UseTextOptions = true;
            this.lblCVEReferenceKey.Location = new System.Drawing.Point(34, 240);
            this.lblCVEReferenceKey.Name = "lblCVEReferenceKey";
            this.lblCVEReferenceKey.Size = new System.Drawing.Size(123, 16);
            this.lblCVEReferenceKey.TabIndex = 21;
            this.lblCVEReferenceKey.Text = "CVE Reference(s): ";
            // 
            // lblCVEReferenceValue
            // 
            this.lblCVEReferenceValue.Location = new System.Drawing.Point(250, 290);
            this.lblCVEReferenceValue.Name = "lblCVEReferenceValue";
            this.lblCVEReferenceValue.Size = new System.Drawing.Size(0, 16);
            this.lblCVEReferenceValue.TabIndex = 22;
            // 
            // stackPanelLanguageFlag
            // 
            this.stackPanelLanguageFlag.ContentImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.stackPanelLanguageFlag.Controls.Add(this.pictureEditEnglishFlag);
            this.stackPanelLanguageFlag.Controls.Add(this.pictureEditDanishFlag);
            this.stackPanelLanguageFlag.Controls.Add(this.pictureEditGermanFlag);
            this.stackPanelLanguageFlag.Location = new System.Drawing.Point(870, 20);
            this.stackPanelLanguageFlag.Name = "stackPanelLanguageFlag";
            this.stackPanelLanguageFlag.Size = new System.Drawing.Size(248, 32);
            this.stackPanelLanguageFlag.TabIndex = 5;
            // 
            // pictureEditEnglishFlag
            // 
            this.pictureEditEnglishFlag.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.english;
            this.pictureEditEnglishFlag.Location = new System.Drawing.Point(0, 2);
            this.pictureEditEnglishFlag.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEditEnglishFlag.Name = "pictureEditEnglishFlag";
            this.pictureEditEnglishFlag.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditEnglishFlag.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEditEnglishFlag.Size = new System.Drawing.Size(28, 28);
            this.pictureEditEnglishFlag.TabIndex = 3;
            this.pictureEditEnglishFlag.Visible = false;
            // 
            // pictureEditDanishFlag
            // 
            this.pictureEditDanishFlag.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.danish;
            this.pictureEditDanishFlag.Location = new System.Drawing.Point(28, 2);
            this.pictureEditDanishFlag.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEditDanishFlag.Name = "pictureEditDanishFlag";
            this.pictureEditDanishFlag.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditDanishFlag.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEditDanishFlag.Size = new System.Drawing.Size(28, 28);
            this.pictureEditDanishFlag.TabIndex = 4;
            this.pictureEditDanishFlag.Visible = false;
            // 
            // pictureEditGermanFlag
            // 
            this.pictureEditGermanFlag.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.german;
            this.pictureEditGermanFlag.Location = new System.Drawing.Point(56, 2);
            this.pictureEditGermanFlag.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEditGermanFlag.Name = "pictureEditGermanFlag";
            this.pictureEditGermanFlag.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditGermanFlag.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEditGermanFlag.Size = new System.Drawing.Size(28, 28);
            this.pictureEditGermanFlag.TabIndex = 4;
            this.pictureEditGermanFlag.Visible = false;
            // 
            // lblGalmevikAdvisorySummaryTitle
            // 
            this.lblGalmevikAdvisorySummaryTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblGalmevikAdvisorySummaryTitle.Appearance.Options.UseFont = true;
            this.lblGalmevikAdvisorySummaryTitle.AppearancePressed.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblGalmevikAdvisorySummaryTitle.AppearancePressed.Options.UseFont = true;
            this.lblGalmevikAdvisorySummaryTitle.Location = new System.Drawing.Point(29, -3);
            this.lblGalmevikAdvisorySummaryTitle.Name = "lblGalmevikAdvisorySummaryTitle";
            this.lblGalmevikAdvisorySummaryTitle.Size = new System.Drawing.Size(203, 18);
            this.lblGalmevikAdvisorySummaryTitle.TabIndex = 35;
            this.lblGalmevikAdvisorySummaryTitle.Text = "Galmevik Advisory Summary";
            // 
            // SAIDDetailsViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1251, 817);
            this.Controls.Add(this.xtraScrollableControlSAIDDetail);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("SAIDDetailsViewForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SAIDDetailsViewForm";
            this.xtraScrollableControlSAIDDetail.ResumeLayout(false);
            this.xtraScrollableControlSAIDDetail.PerformLayout();
            this.xtraScrollableSADetails.ResumeLayout(false);
            this.xtraScrollableSADetails.PerformLayout();
            this.xtraScrollableAffectedSoftware.ResumeLayout(false);
            this.xtraScrollableAffectedSoftware.PerformLayout();
            this.xtraScrollableSASummary.ResumeLayout(false);
            this.xtraScrollableSASummary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCriticality1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCriticality2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCriticality3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCriticality4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCriticality5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanelLanguageFlag)).EndInit();
            this.stackPanelLanguageFlag.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditEnglishFlag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditDanishFlag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditGermanFlag.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlSAIDDetail;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableSASummary;
        private DevExpress.XtraEditors.LabelControl lblGalmevikAdvisoryIdKey;
        private DevExpress.XtraEditors.LabelControl lblGalmevikAdvisoryIdValue;
        private DevExpress.XtraEditors.LabelControl lblGalmevikCreationDateKey;
        private DevExpress.XtraEditors.LabelControl lblGalmevikCreationDateValue;
        private DevExpress.XtraEditors.LabelControl lblCriticalityKey;
        private DevExpress.XtraEditors.LabelControl lblCriticalityValue;
        private DevExpress.XtraEditors.PictureEdit pictureEditCriticality1;
        private DevExpress.XtraEditors.PictureEdit pictureEditCriticality2;
        private DevExpress.XtraEditors.PictureEdit pictureEditCriticality3;
        private DevExpress.XtraEditors.PictureEdit pictureEditCriticality4;
        private DevExpress.XtraEditors.PictureEdit pictureEditCriticality5;
        private DevExpress.XtraEditors.LabelControl lblThreatScoreKey;
        private DevExpress.XtraEditors.LabelControl lblThreatScoreValue;
        private DevExpress.XtraEditors.LabelControl lblImpactKey;
        private DevExpress.XtraEditors.LabelControl lblImpactValue;
        private DevExpress.XtraEditors.LabelControl lblWhereKey;
        private DevExpress.XtraEditors.LabelControl lblWhereValue;
        private DevExpress.XtraEditors.LabelControl lblSolutionStatusKey;
        private DevExpress.XtraEditors.LabelControl lblSolutionStatusValue;
        private DevExpress.XtraEditors.LabelControl lblGalmevikCVSS4Key;
        private DevExpress.XtraEditors.LabelControl lblGalmevikCVSS4Value;
        private DevExpress.XtraEditors.LabelControl lblGalmevikCVSS3Key;
        private DevExpress.XtraEditors.LabelControl lblGalmevikCVSS3Value;
        private DevExpress.XtraEditors.LabelControl lblGalmevikCVSS2Key;
        private DevExpress.XtraEditors.LabelControl lblGalmevikCVSS2Value;
        private DevExpress.XtraEditors.LabelControl lblCVEReferenceKey;
        private DevExpress.XtraEditors.LabelControl lblCVEReferenceValue;
        private DevExpress.Utils.Layout.StackPanel stackPanelLanguageFlag;
        private DevExpress.XtraEditors.PictureEdit pictureEditEnglishFlag;
        private DevExpress.XtraEditors.PictureEdit pictureEditDanishFlag;
        private DevExpress.XtraEditors.PictureEdit pictureEditGermanFlag;
        private DevExpress.XtraEditors.LabelControl lblGalmevikAdvisorySummaryTitle;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableAffectedSoftware;
        private DevExpress.XtraEditors.LabelControl lblAffectedSoftwareKeyValue;
        private DevExpress.XtraEditors.LabelControl lblAffectedSoftwareTitle;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableSADetails;
        private DevExpress.XtraEditors.LabelControl lblSADescriptionKeyValue;
        private DevExpress.XtraEditors.LabelControl lblSARatingReasonKeyValue;
        private DevExpress.XtraEditors.LabelControl lblSASolutionKeyHeaderText;
        private DevExpress.XtraEditors.LabelControl lblSASolutionKeyValue;
        private DevExpress.XtraEditors.LabelControl lblSAExtendedSolutionKeyValue;
        private DevExpress.XtraEditors.LabelControl lblSACreditsKeyValue;
        private DevExpress.XtraEditors.LabelControl lblSAChangeLogKeyValue;
        private DevExpress.XtraEditors.LabelControl lblSAOriginalAdvisoryKeyHeaderText;
        private DevExpress.XtraEditors.LabelControl lblSAOriginalAdvisoryKeyValue;
        private DevExpress.XtraEditors.LabelControl lblSAOtherReferencesKeyHeaderText;
        private DevExpress.XtraEditors.LabelControl lblSAOtherReferencesKeyValue;
        private DevExpress.XtraEditors.LabelControl lblSADetailsTitle;
    }
}
