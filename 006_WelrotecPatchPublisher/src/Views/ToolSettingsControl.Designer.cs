namespace Welrotec.PatchPublisher.Views
{
    partial class ToolSettingsControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControlLoggingSettings = new DevExpress.XtraEditors.GroupControl();
            this.buttonEditBrowseLogFile = new DevExpress.XtraEditors.ButtonEdit();
            this.buttonEditUILogFile = new DevExpress.XtraEditors.ButtonEdit();
            this.textEditServiceLogFile = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.textEditUILogFile = new DevExpress.XtraEditors.TextEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditLogLevel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barBtnItemTestConnection = new DevExpress.XtraBars.BarButtonItem();
            this.xtraOpenFileDialog = new DevExpress.XtraEditors.XtraOpenFileDialog(this.components);
            this.groupControlSvmSettings = new DevExpress.XtraEditors.GroupControl();
            this.pictureEditConnectionInactive = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditConnectionActive = new DevExpress.XtraEditors.PictureEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.textEditProxyPassword = new DevExpress.XtraEditors.TextEdit();
            this.textEditProxyUsername = new DevExpress.XtraEditors.TextEdit();
            this.textEditProxyPort = new DevExpress.XtraEditors.TextEdit();
            this.textEditProxyHost = new DevExpress.XtraEditors.TextEdit();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.groupControlCheckinSettings = new DevExpress.XtraEditors.GroupControl();
            this.numericUpDownMinutes = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownHours = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownDays = new System.Windows.Forms.NumericUpDown();
            this.checkEditGetAllPackages = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.checkEditUseSSL = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.textEditSiteUrl = new DevExpress.XtraEditors.TextEdit();
            this.buttonTest = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditServerType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.textEditUsername = new DevExpress.XtraEditors.TextEdit();
            this.rbStandardConnection = new System.Windows.Forms.RadioButton();
            this.rbSSOConnection = new System.Windows.Forms.RadioButton();
            this.checkEditLoginToDaemon = new DevExpress.XtraEditors.CheckEdit();
            this.labelControlLoggedUser = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEmailInput = new DevExpress.XtraEditors.LabelControl();
            this.textEditEmail = new DevExpress.XtraEditors.TextEdit();
            this.buttonSSOLogin = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlConnectionStatus = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlLoggingSettings)).BeginInit();
            this.groupControlLoggingSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditBrowseLogFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditUILogFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditServiceLogFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUILogFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditLogLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlSvmSettings)).BeginInit();
            this.groupControlSvmSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditConnectionInactive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditConnectionActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProxyPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProxyUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProxyPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProxyHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlCheckinSettings)).BeginInit();
            this.groupControlCheckinSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGetAllPackages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseSSL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSiteUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditServerType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLoginToDaemon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditEmail.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControlLoggingSettings
            // 
            this.groupControlLoggingSettings.AutoSize = true;
            this.groupControlLoggingSettings.Controls.Add(this.buttonEditBrowseLogFile);
            this.groupControlLoggingSettings.Controls.Add(this.buttonEditUILogFile);
            this.groupControlLoggingSettings.Controls.Add(this.textEditServiceLogFile);
            this.groupControlLoggingSettings.Controls.Add(this.labelControl9);
            this.groupControlLoggingSettings.Controls.Add(this.textEditUILogFile);
            this.groupControlLoggingSettings.Controls.Add(this.labelControl13);
            this.groupControlLoggingSettings.Controls.Add(this.labelControl6);
            this.groupControlLoggingSettings.Controls.Add(this.comboBoxEditLogLevel);
            this.groupControlLoggingSettings.Location = new System.Drawing.Point(0, 159);
            this.groupControlLoggingSettings.Name = "groupControlLoggingSettings";
            this.groupControlLoggingSettings.Size = new System.Drawing.Size(1084, 197);
            this.groupControlLoggingSettings.TabIndex = 10;
            this.groupControlLoggingSettings.Text = "Logging Settings";
            // 
            // buttonEditBrowseLogFile
            // 
            this.buttonEditBrowseLogFile.Location = new System.Drawing.Point(768, 128);
            this.buttonEditBrowseLogFile.Name = "buttonEditBrowseLogFile";
            this.buttonEditBrowseLogFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditBrowseLogFile.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonEditBrowseLogFile.Properties.Click += new System.EventHandler(this.buttonEditBrowseLogFile_Click);
            this.buttonEditBrowseLogFile.Size = new System.Drawing.Size(31, 22);
            this.buttonEditBrowseLogFile.TabIndex = 12;
            // 
            // buttonEditUILogFile
            // 
            this.buttonEditUILogFile.Location = new System.Drawing.Point(768, 45);
            this.buttonEditUILogFile.Name = "buttonEditUILogFile";
            this.buttonEditUILogFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditUILogFile.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonEditUILogFile.Properties.Click += new System.EventHandler(this.buttonEditUILogFile_Click);
            this.buttonEditUILogFile.Size = new System.Drawing.Size(31, 22);
            this.buttonEditUILogFile.TabIndex = 17;
            // 
            // textEditServiceLogFile
            // 
            this.textEditServiceLogFile.Location = new System.Drawing.Point(166, 128);
            this.textEditServiceLogFile.Name = "textEditServiceLogFile";
            this.textEditServiceLogFile.Size = new System.Drawing.Size(596, 22);
            this.textEditServiceLogFile.TabIndex = 11;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(29, 131);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(95, 16);
            this.labelControl9.TabIndex = 2;
            this.labelControl9.Text = "Service Log File:";
            // 
            // textEditUILogFile
            // 
            this.textEditUILogFile.Location = new System.Drawing.Point(166, 45);
            this.textEditUILogFile.Name = "textEditUILogFile";
            this.textEditUILogFile.Size = new System.Drawing.Size(596, 22);
            this.textEditUILogFile.TabIndex = 16;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(29, 48);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(65, 16);
            this.labelControl13.TabIndex = 15;
            this.labelControl13.Text = "UI Log File:";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl6.Location = new System.Drawing.Point(29, 87);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(58, 16);
            this.labelControl6.TabIndex = 9;
            this.labelControl6.Text = "Log Level:";
            // 
            // comboBoxEditLogLevel
            // 
            this.comboBoxEditLogLevel.Location = new System.Drawing.Point(166, 84);
            this.comboBoxEditLogLevel.Name = "comboBoxEditLogLevel";
            this.comboBoxEditLogLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditLogLevel.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditLogLevel.Size = new System.Drawing.Size(269, 22);
            this.comboBoxEditLogLevel.TabIndex = 10;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barBtnItemTestConnection});
            this.barManager1.MaxItemId = 1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1095, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 787);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1095, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 787);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1095, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 787);
            // 
            // barBtnItemTestConnection
            // 
            this.barBtnItemTestConnection.Caption = "Test Svm Connection";
            this.barBtnItemTestConnection.Id = 0;
            this.barBtnItemTestConnection.Name = "barBtnItemTestConnection";
            this.barBtnItemTestConnection.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // groupControlSvmSettings
            // 
            this.groupControlSvmSettings.AutoSize = true;
            this.groupControlSvmSettings.Controls.Add(this.labelControlConnectionStatus);
            this.groupControlSvmSettings.Controls.Add(this.pictureEditConnectionInactive);
            this.groupControlSvmSettings.Controls.Add(this.pictureEditConnectionActive);
            this.groupControlSvmSettings.Controls.Add(this.groupControl1);
            this.groupControlSvmSettings.Controls.Add(this.groupControlCheckinSettings);
            this.groupControlSvmSettings.Controls.Add(this.checkEditUseSSL);
            this.groupControlSvmSettings.Controls.Add(this.labelControl5);
            this.groupControlSvmSettings.Controls.Add(this.textEditSiteUrl);
            this.groupControlSvmSettings.Controls.Add(this.buttonTest);
            this.groupControlSvmSettings.Controls.Add(this.labelControl2);
            this.groupControlSvmSettings.Controls.Add(this.comboBoxEditServerType);
            this.groupControlSvmSettings.Controls.Add(this.labelControl1);
            this.groupControlSvmSettings.Controls.Add(this.textEditPassword);
            this.groupControlSvmSettings.Controls.Add(this.labelControl3);
            this.groupControlSvmSettings.Controls.Add(this.labelControl4);
            this.groupControlSvmSettings.Controls.Add(this.textEditUsername);
            this.groupControlSvmSettings.Controls.Add(this.rbStandardConnection);
            this.groupControlSvmSettings.Controls.Add(this.rbSSOConnection);
            this.groupControlSvmSettings.Controls.Add(this.checkEditLoginToDaemon);
            this.groupControlSvmSettings.Controls.Add(this.labelControlLoggedUser);
            this.groupControlSvmSettings.Controls.Add(this.labelControlEmailInput);
            this.groupControlSvmSettings.Controls.Add(this.textEditEmail);
            this.groupControlSvmSettings.Controls.Add(this.buttonSSOLogin);
            this.groupControlSvmSettings.Location = new System.Drawing.Point(0, 5);
            this.groupControlSvmSettings.Name = "groupControlSvmSettings";
            this.groupControlSvmSettings.Size = new System.Drawing.Size(1092, 778);
            this.groupControlSvmSettings.TabIndex = 0;
            this.groupControlSvmSettings.Text = "Properties";
            // 
            // pictureEditConnectionInactive
            // 
            this.pictureEditConnectionInactive.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.cancel_16x16;
            this.pictureEditConnectionInactive.Location = new System.Drawing.Point(105, -2);
            this.pictureEditConnectionInactive.MenuManager = this.barManager1;
            this.pictureEditConnectionInactive.Name = "pictureEditConnectionInactive";
            this.pictureEditConnectionInactive.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditConnectionInactive.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditConnectionInactive.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditConnectionInactive.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditConnectionInactive.Size = new System.Drawing.Size(74, 33);
            this.pictureEditConnectionInactive.TabIndex = 48;
            this.pictureEditConnectionInactive.ToolTip = ConnectionInactive;
            // 
            // pictureEditConnectionActive
            // 
            this.pictureEditConnectionActive.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.apply_16x16;
            this.pictureEditConnectionActive.Location = new System.Drawing.Point(105, -2);
            this.pictureEditConnectionActive.MenuManager = this.barManager1;
            this.pictureEditConnectionActive.Name = "pictureEditConnectionActive";
            this.pictureEditConnectionActive.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditConnectionActive.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditConnectionActive.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditConnectionActive.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditConnectionActive.Size = new System.Drawing.Size(74, 33);
            this.pictureEditConnectionActive.TabIndex = 47;
            this.pictureEditConnectionActive.ToolTip = ConnectionActive;
            // 
            // groupControl1
            // 
            this.groupControl1.AutoSize = true;
            this.groupControl1.Controls.Add(this.labelControl19);
            this.groupControl1.Controls.Add(this.labelControl18);
            this.groupControl1.Controls.Add(this.textEditProxyPassword);
            this.groupControl1.Controls.Add(this.textEditProxyUsername);
            this.groupControl1.Controls.Add(this.textEditProxyPort);
            this.groupControl1.Controls.Add(this.textEditProxyHost);
            this.groupControl1.Controls.Add(this.labelControl14);
            this.groupControl1.Controls.Add(this.labelControl15);
            this.groupControl1.Location = new System.Drawing.Point(0, 584);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(1088, 190);
            this.groupControl1.TabIndex = 39;
            this.groupControl1.Text = "Proxy Settings";
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point(27, 151);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(95, 16);
            this.labelControl19.TabIndex = 49;
            this.labelControl19.Text = "Proxy Password:";
            // 
            // labelControl18
            // 
            this.labelControl18.Location = new System.Drawing.Point(27, 110);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(98, 16);
            this.labelControl18.TabIndex = 48;
            this.labelControl18.Text = "Proxy Username:";
            // 
            // textEditProxyPassword
            // 
            this.textEditProxyPassword.Location = new System.Drawing.Point(171, 148);
            this.textEditProxyPassword.Name = "textEditProxyPassword";
            this.textEditProxyPassword.Properties.MaxLength = 40;
            this.textEditProxyPassword.Properties.PasswordChar = '*';
            this.textEditProxyPassword.Size = new System.Drawing.Size(338, 22);
            this.textEditProxyPassword.TabIndex = 47;
            // 
            // textEditProxyUsername
            // 
            this.textEditProxyUsername.Location = new System.Drawing.Point(171, 107);
            this.textEditProxyUsername.Name = "textEditProxyUsername";
            this.textEditProxyUsername.Properties.MaxLength = 40;
            this.textEditProxyUsername.Size = new System.Drawing.Size(338, 22);
            this.textEditProxyUsername.TabIndex = 46;
            // 
            // textEditProxyPort
            // 
            this.textEditProxyPort.Location = new System.Drawing.Point(171, 74);
            this.textEditProxyPort.Name = "textEditProxyPort";
            this.textEditProxyPort.Properties.MaxLength = 40;
            this.textEditProxyPort.Size = new System.Drawing.Size(338, 22);
            this.textEditProxyPort.TabIndex = 41;
            this.textEditProxyPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditProxyPort_KeyPress);
            // 
            // textEditProxyHost
            // 
            this.textEditProxyHost.Location = new System.Drawing.Point(171, 37);
            this.textEditProxyHost.Name = "textEditProxyHost";
            this.textEditProxyHost.Properties.MaxLength = 40;
            this.textEditProxyHost.Size = new System.Drawing.Size(338, 22);
            this.textEditProxyHost.TabIndex = 40;
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(29, 77);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(63, 16);
            this.labelControl14.TabIndex = 43;
            this.labelControl14.Text = "Proxy Port:";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(29, 40);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(65, 16);
            this.labelControl15.TabIndex = 42;
            this.labelControl15.Text = "Proxy Host:";
            // 
            // groupControlCheckinSettings
            // 
            this.groupControlCheckinSettings.AutoSize = true;
            this.groupControlCheckinSettings.Controls.Add(this.numericUpDownMinutes);
            this.groupControlCheckinSettings.Controls.Add(this.groupControlLoggingSettings);
            this.groupControlCheckinSettings.Controls.Add(this.numericUpDownHours);
            this.groupControlCheckinSettings.Controls.Add(this.numericUpDownDays);
            this.groupControlCheckinSettings.Controls.Add(this.checkEditGetAllPackages);
            this.groupControlCheckinSettings.Controls.Add(this.labelControl12);
            this.groupControlCheckinSettings.Controls.Add(this.labelControl11);
            this.groupControlCheckinSettings.Controls.Add(this.labelControl10);
            this.groupControlCheckinSettings.Controls.Add(this.labelControl8);
            this.groupControlCheckinSettings.Location = new System.Drawing.Point(0, 211);
            this.groupControlCheckinSettings.Name = "groupControlCheckinSettings";
            this.groupControlCheckinSettings.Size = new System.Drawing.Size(1089, 368);
            this.groupControlCheckinSettings.TabIndex = 38;
            this.groupControlCheckinSettings.Text = "Check-In Settings";
            // 
            // numericUpDownMinutes
            // 
            this.numericUpDownMinutes.Location = new System.Drawing.Point(364, 78);
            this.numericUpDownMinutes.Name = "numericUpDownMinutes";
            this.numericUpDownMinutes.Size = new System.Drawing.Size(50, 23);
            this.numericUpDownMinutes.TabIndex = 8;
            // 
            // numericUpDownHours
            // 
            this.numericUpDownHours.Location = new System.Drawing.Point(216, 78);
            this.numericUpDownHours.Name = "numericUpDownHours";
            this.numericUpDownHours.Size = new System.Drawing.Size(50, 23);
            this.numericUpDownHours.TabIndex = 7;
            // 
            // numericUpDownDays
            // 
            this.numericUpDownDays.Location = new System.Drawing.Point(79, 78);
            this.numericUpDownDays.Name = "numericUpDownDays";
            this.numericUpDownDays.Size = new System.Drawing.Size(45, 23);
            this.numericUpDownDays.TabIndex = 6;
            // 
            // checkEditGetAllPackages
            // 
            this.checkEditGetAllPackages.Location = new System.Drawing.Point(29, 129);
            this.checkEditGetAllPackages.Name = "checkEditGetAllPackages";
            this.checkEditGetAllPackages.Properties.Caption = "Get all latest subscribed packages";
            this.checkEditGetAllPackages.Size = new System.Drawing.Size(224, 21);
            this.checkEditGetAllPackages.TabIndex = 9;
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(420, 80);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(44, 16);
            this.labelControl12.TabIndex = 14;
            this.labelControl12.Text = "Minutes";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(272, 80);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(33, 16);
            this.labelControl11.TabIndex = 12;
            this.labelControl11.Text = "Hours";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(132, 80);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(27, 16);
            this.labelControl10.TabIndex = 10;
            this.labelControl10.Text = "Days";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(29, 43);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(118, 16);
            this.labelControl8.TabIndex = 2;
            this.labelControl8.Text = "Check-In Frequency:";
            // 
            // checkEditUseSSL
            // 
            this.checkEditUseSSL.Location = new System.Drawing.Point(774, 78);
            this.checkEditUseSSL.Name = "checkEditUseSSL";
            this.checkEditUseSSL.Properties.Caption = "Use SSL";
            this.checkEditUseSSL.Size = new System.Drawing.Size(94, 21);
            this.checkEditUseSSL.TabIndex = 3;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Location = new System.Drawing.Point(29, 115);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(86, 16);
            this.labelControl5.TabIndex = 9;
            this.labelControl5.Text = "Authentication:";
            // 
            // textEditSiteUrl
            // 
            this.textEditSiteUrl.Location = new System.Drawing.Point(134, 79);
            this.textEditSiteUrl.Name = "textEditSiteUrl";
            this.textEditSiteUrl.Size = new System.Drawing.Size(623, 22);
            this.textEditSiteUrl.TabIndex = 2;
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(593, 165);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(164, 29);
            this.buttonTest.TabIndex = 35;
            this.buttonTest.Text = "Test && Save Connection";
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(29, 73);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(47, 16);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Site URL:";
            // 
            // comboBoxEditServerType
            // 
            this.comboBoxEditServerType.Location = new System.Drawing.Point(134, 37);
            this.comboBoxEditServerType.Name = "comboBoxEditServerType";
            this.comboBoxEditServerType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditServerType.Properties.DropDownRows = 2;
            this.comboBoxEditServerType.Properties.Items.AddRange(new object[] {
            "Cloud",
            "On-Prem"});
            this.comboBoxEditServerType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditServerType.Size = new System.Drawing.Size(347, 22);
            this.comboBoxEditServerType.TabIndex = 1;
            this.comboBoxEditServerType.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditServerType_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(29, 40);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(75, 16);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Server Type:";
            // 
            // textEditPassword
            // 
            this.textEditPassword.Location = new System.Drawing.Point(134, 172);
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Properties.PasswordChar = '*';
            this.textEditPassword.Size = new System.Drawing.Size(338, 22);
            this.textEditPassword.TabIndex = 5;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(29, 146);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(63, 16);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "Username:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(29, 177);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(60, 16);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "Password:";
            // 
            // textEditUsername
            // 
            this.textEditUsername.Location = new System.Drawing.Point(134, 143);
            this.textEditUsername.Name = "textEditUsername";
            this.textEditUsername.Size = new System.Drawing.Size(338, 22);
            this.textEditUsername.TabIndex = 4;
            // 
            // rbStandardConnection
            // 
            this.rbStandardConnection.AutoSize = true;
            this.rbStandardConnection.Font = new System.Drawing.Font("Tahoma", 7F);
            this.rbStandardConnection.Location = new System.Drawing.Point(134, 113);
            this.rbStandardConnection.Name = "rbStandardConnection";
            this.rbStandardConnection.Size = new System.Drawing.Size(77, 18);
            this.rbStandardConnection.TabIndex = 40;
            this.rbStandardConnection.TabStop = true;
            this.rbStandardConnection.Text = "Standard";
            this.rbStandardConnection.UseVisualStyleBackColor = true;
            // 
            // rbSSOConnection
            // 
            this.rbSSOConnection.AutoSize = true;
            this.rbSSOConnection.Font = new System.Drawing.Font("Tahoma", 7F);
            this.rbSSOConnection.Location = new System.Drawing.Point(250, 113);
            this.rbSSOConnection.Name = "rbSSOConnection";
            this.rbSSOConnection.Size = new System.Drawing.Size(51, 18);
            this.rbSSOConnection.TabIndex = 41;
            this.rbSSOConnection.TabStop = true;
            this.rbSSOConnection.Text = "Single Sign-On";
            this.rbSSOConnection.UseVisualStyleBackColor = true;
            // 
            // checkEditLoginToDaemon
            // 
            this.checkEditLoginToDaemon.Location = new System.Drawing.Point(29, 209);
            this.checkEditLoginToDaemon.Name = "checkEditLoginToDaemon";
            this.checkEditLoginToDaemon.Properties.Caption = "Login To Daemon";
            this.checkEditLoginToDaemon.Size = new System.Drawing.Size(124, 21);
            this.checkEditLoginToDaemon.TabIndex = 42;
            this.checkEditLoginToDaemon.Visible = false;
            // 
            // labelControlLoggedUser
            // 
            this.labelControlLoggedUser.Location = new System.Drawing.Point(180, 209);
            this.labelControlLoggedUser.Name = "labelControlLoggedUser";
            this.labelControlLoggedUser.Size = new System.Drawing.Size(198, 16);
            this.labelControlLoggedUser.TabIndex = 43;
            this.labelControlLoggedUser.Text = "(Daemon logged in as operator@workstation)";
            this.labelControlLoggedUser.Visible = false;
            // 
            // labelControlEmailInput
            // 
            this.labelControlEmailInput.Location = new System.Drawing.Point(29, 146);
            this.labelControlEmailInput.Name = "labelControlEmailInput";
            this.labelControlEmailInput.Size = new System.Drawing.Size(36, 16);
            this.labelControlEmailInput.TabIndex = 44;
            this.labelControlEmailInput.Text = "Email:";
            // 
            // textEditEmail
            // 
            this.textEditEmail.Location = new System.Drawing.Point(134, 143);
            this.textEditEmail.Name = "textEditEmail";
            this.textEditEmail.Size = new System.Drawing.Size(338, 22);
            this.textEditEmail.TabIndex = 45;
            // 
            // buttonSSOLogin
            // 
            this.buttonSSOLogin.Location = new System.Drawing.Point(593, 165);
            this.buttonSSOLogin.Name = "buttonSSOLogin";
            this.buttonSSOLogin.Size = new System.Drawing.Size(104, 29);
            this.buttonSSOLogin.TabIndex = 46;
            this.buttonSSOLogin.Text = "Login";
            this.buttonSSOLogin.Click += new System.EventHandler(this.buttonSSOLogin_Click);
            // 
            // labelControlConnectionStatus
            // 
            this.labelControlConnectionStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 8.8F, System.Drawing.FontStyle.Bold);
            this.labelControlConnectionStatus.Appearance.Options.UseFont = true;
            this.labelControlConnectionStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlConnectionStatus.Location = new System.Drawing.Point(155, -5);
            this.labelControlConnectionStatus.Name = "labelControlConnectionStatus";
            this.labelControlConnectionStatus.Size = new System.Drawing.Size(150, 36);
            this.labelControlConnectionStatus.TabIndex = 49;
            // 
            // ToolSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.groupControlSvmSettings);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ToolSettingsControl";
            this.Size = new System.Drawing.Size(1095, 787);
            ((System.ComponentModel.ISupportInitialize)(this.groupControlLoggingSettings)).EndInit();
            this.groupControlLoggingSettings.ResumeLayout(false);
            this.groupControlLoggingSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditBrowseLogFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditUILogFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditServiceLogFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUILogFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditLogLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlSvmSettings)).EndInit();
            this.groupControlSvmSettings.ResumeLayout(false);
            this.groupControlSvmSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditConnectionInactive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditConnectionActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProxyPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProxyUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProxyPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProxyHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlCheckinSettings)).EndInit();
            this.groupControlCheckinSettings.ResumeLayout(false);
            this.groupControlCheckinSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGetAllPackages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseSSL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSiteUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditServerType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLoginToDaemon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditEmail.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControlLoggingSettings;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditLogLevel;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit textEditServiceLogFile;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.ButtonEdit buttonEditBrowseLogFile;
        private DevExpress.XtraEditors.XtraOpenFileDialog xtraOpenFileDialog;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarButtonItem barBtnItemTestConnection;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.GroupControl groupControlSvmSettings;
        private DevExpress.XtraEditors.SimpleButton buttonTest;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckEdit checkEditUseSSL;
        private DevExpress.XtraEditors.TextEdit textEditSiteUrl;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditServerType;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ButtonEdit buttonEditUILogFile;
        private DevExpress.XtraEditors.TextEdit textEditUILogFile;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.GroupControl groupControlCheckinSettings;
        private System.Windows.Forms.NumericUpDown numericUpDownMinutes;
        private System.Windows.Forms.NumericUpDown numericUpDownHours;
        private System.Windows.Forms.NumericUpDown numericUpDownDays;
        private DevExpress.XtraEditors.CheckEdit checkEditGetAllPackages;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraEditors.TextEdit textEditUsername;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.TextEdit textEditProxyPassword;
        private DevExpress.XtraEditors.TextEdit textEditProxyUsername;
        private DevExpress.XtraEditors.TextEdit textEditProxyPort;
        private DevExpress.XtraEditors.TextEdit textEditProxyHost;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControlEmailInput;
        private System.Windows.Forms.RadioButton rbStandardConnection;
        private System.Windows.Forms.RadioButton rbSSOConnection;
        private DevExpress.XtraEditors.CheckEdit checkEditLoginToDaemon;
        private DevExpress.XtraEditors.LabelControl labelControlLoggedUser;
        private DevExpress.XtraEditors.TextEdit textEditEmail;
        private DevExpress.XtraEditors.SimpleButton buttonSSOLogin;
        private DevExpress.XtraEditors.PictureEdit pictureEditConnectionActive;
        private DevExpress.XtraEditors.PictureEdit pictureEditConnectionInactive;
        private DevExpress.XtraEditors.LabelControl labelControlConnectionStatus;
    }
}
