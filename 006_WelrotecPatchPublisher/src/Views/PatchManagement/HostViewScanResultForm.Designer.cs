using DevExpress.XtraCharts;
using DevExpress.XtraTab;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class HostViewScanResultForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.LabelControl labelType;
        private DevExpress.XtraEditors.LabelControl labelDownload;
        private DevExpress.XtraEditors.LabelControl labelDeployReady;
        private DevExpress.XtraEditors.LabelControl labelUninstallParam;
        private DevExpress.XtraEditors.LabelControl labelFileSize;
        private DevExpress.XtraEditors.LabelControl labelDateModified;
        private DevExpress.XtraEditors.LabelControl labelPatchedVersion;
        private DevExpress.XtraEditors.LabelControl labelArchitecture;
        private DevExpress.XtraEditors.LabelControl labelSilentParam;
        private DevExpress.XtraEditors.LabelControl labelVendor;
        private DevExpress.XtraEditors.LabelControl labelProductName;
        private DevExpress.XtraEditors.SeparatorControl separatorControl1;
        private DevExpress.XtraEditors.LabelControl textInsecure;
        private DevExpress.XtraEditors.LabelControl textVulnerabilities;
        private DevExpress.XtraEditors.LabelControl textSystemScore;
        private DevExpress.XtraEditors.LabelControl textLastScan;
        private DevExpress.XtraEditors.LabelControl textScansConducted;
        private DevExpress.XtraEditors.LabelControl textLastScanType;
        private DevExpress.XtraEditors.LabelControl textSite;
        private DevExpress.XtraEditors.LabelControl textDomain;
        private DevExpress.XtraEditors.LabelControl textHost;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraCharts.ChartControl chartVersionStats;
        private DevExpress.XtraEditors.LabelControl textTotal;
        private DevExpress.XtraEditors.LabelControl textSecure;
        private DevExpress.XtraEditors.LabelControl textEndOfLife;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        private DevExpress.XtraGrid.GridControl gridControlHostScanResult;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewHostScanResult;
        private DevExpress.XtraGrid.Columns.GridColumn ProductName;
        private DevExpress.XtraGrid.Columns.GridColumn Version;
        private DevExpress.XtraGrid.Columns.GridColumn State;
        private DevExpress.XtraGrid.Columns.GridColumn SAID;
        private DevExpress.XtraGrid.Columns.GridColumn Criticality;
        private DevExpress.XtraGrid.Columns.GridColumn CvssBaseScore;
        private DevExpress.XtraGrid.Columns.GridColumn ThreatScore;
        private DevExpress.XtraGrid.Columns.GridColumn Issued;
        private DevExpress.XtraGrid.Columns.GridColumn Vulnerabilities;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.CheckEdit checkEditInsecure;
        private DevExpress.XtraEditors.CheckEdit checkEditEndOfLife;
        private DevExpress.XtraEditors.CheckEdit checkEditSecure;

        Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.HostConfigRequestContext requestContextdata = new Core.Contexts.Svm.Patch.HostConfigRequestContext();
        private DevExpress.XtraGrid.Columns.GridColumn Cvss2BaseScore;
        private DevExpress.XtraGrid.Columns.GridColumn Cvss3BaseScore;
        private DevExpress.XtraGrid.Columns.GridColumn Cvss4BaseScore;
        
        private DevExpress.XtraGrid.Columns.GridColumn Path;
        private DevExpress.XtraGrid.Columns.GridColumn VendorName;
        private DevExpress.XtraGrid.Columns.GridColumn DirectDownload;
        private DevExpress.XtraGrid.Columns.GridColumn SecureVersion;
        private DevExpress.XtraGrid.Columns.GridColumn MissingMsKb;
        private DevExpress.XtraGrid.Columns.GridColumn SoftType;
        private DevExpress.XtraEditors.LabelControl textZombie;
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
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.SeriesTitle seriesTitle1 = new DevExpress.XtraCharts.SeriesTitle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VpmConfigureViewForm));
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.textZombie = new DevExpress.XtraEditors.LabelControl();
            this.textTotal = new DevExpress.XtraEditors.LabelControl();
            this.textSecure = new DevExpress.XtraEditors.LabelControl();
            this.textEndOfLife = new DevExpress.XtraEditors.LabelControl();
            this.chartVersionStats = new DevExpress.XtraCharts.ChartControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            this.textInsecure = new DevExpress.XtraEditors.LabelControl();
            this.labelType = new DevExpress.XtraEditors.LabelControl();
            this.textVulnerabilities = new DevExpress.XtraEditors.LabelControl();
            this.textSystemScore = new DevExpress.XtraEditors.LabelControl();
            this.textLastScan = new DevExpress.XtraEditors.LabelControl();
            this.textScansConducted = new DevExpress.XtraEditors.LabelControl();
            this.textLastScanType = new DevExpress.XtraEditors.LabelControl();
            this.textSite = new DevExpress.XtraEditors.LabelControl();
            this.textDomain = new DevExpress.XtraEditors.LabelControl();
            this.textHost = new DevExpress.XtraEditors.LabelControl();
            this.labelDownload = new DevExpress.XtraEditors.LabelControl();
            this.labelDeployReady = new DevExpress.XtraEditors.LabelControl();
            this.labelUninstallParam = new DevExpress.XtraEditors.LabelControl();
            this.labelFileSize = new DevExpress.XtraEditors.LabelControl();
            this.labelDateModified = new DevExpress.XtraEditors.LabelControl();
            this.labelPatchedVersion = new DevExpress.XtraEditors.LabelControl();
            this.labelArchitecture = new DevExpress.XtraEditors.LabelControl();
            this.labelSilentParam = new DevExpress.XtraEditors.LabelControl();
            this.labelVendor = new DevExpress.XtraEditors.LabelControl();
            this.labelProductName = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.checkEditInsecure = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditEndOfLife = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditSecure = new DevExpress.XtraEditors.CheckEdit();
            this.gridControlHostScanResult = new DevExpress.XtraGrid.GridControl();
            this.gridViewHostScanResult = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ProductName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Version = new DevExpress.XtraGrid.Columns.GridColumn();
            this.State = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SAID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Criticality = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CvssBaseScore = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ThreatScore = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Issued = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Vulnerabilities = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cvss2BaseScore = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cvss3BaseScore = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cvss4BaseScore = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Path = new DevExpress.XtraGrid.Columns.GridColumn();
            this.VendorName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DirectDownload = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SecureVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.MissingMsKb = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SoftType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartVersionStats)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditInsecure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditEndOfLife.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSecure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlHostScanResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewHostScanResult)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(1205, 541);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(5);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(118, 36);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "Close";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(-1, -4);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(1384, 537);
            this.xtraTabControl1.TabIndex = 3;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.textZombie);
            this.xtraTabPage1.Controls.Add(this.textTotal);
            this.xtraTabPage1.Controls.Add(this.textSecure);
            this.xtraTabPage1.Controls.Add(this.textEndOfLife);
            this.xtraTabPage1.Controls.Add(this.chartVersionStats);
            this.xtraTabPage1.Controls.Add(this.labelControl5);
            this.xtraTabPage1.Controls.Add(this.labelControl4);
            this.xtraTabPage1.Controls.Add(this.labelControl1);
            this.xtraTabPage1.Controls.Add(this.labelControl2);
            this.xtraTabPage1.Controls.Add(this.labelControl3);
            this.xtraTabPage1.Controls.Add(this.separatorControl1);
            this.xtraTabPage1.Controls.Add(this.textInsecure);
            this.xtraTabPage1.Controls.Add(this.labelType);
            this.xtraTabPage1.Controls.Add(this.textVulnerabilities);
            this.xtraTabPage1.Controls.Add(this.textSystemScore);
            this.xtraTabPage1.Controls.Add(this.textLastScan);
            this.xtraTabPage1.Controls.Add(this.textScansConducted);
            this.xtraTabPage1.Controls.Add(this.textLastScanType);
            this.xtraTabPage1.Controls.Add(this.textSite);
            this.xtraTabPage1.Controls.Add(this.textDomain);
            this.xtraTabPage1.Controls.Add(this.textHost);
            this.xtraTabPage1.Controls.Add(this.labelDownload);
            this.xtraTabPage1.Controls.Add(this.labelDeployReady);
            this.xtraTabPage1.Controls.Add(this.labelUninstallParam);
            this.xtraTabPage1.Controls.Add(this.labelFileSize);
            this.xtraTabPage1.Controls.Add(this.labelDateModified);
            this.xtraTabPage1.Controls.Add(this.labelPatchedVersion);
            this.xtraTabPage1.Controls.Add(this.labelArchitecture);
            this.xtraTabPage1.Controls.Add(this.labelSilentParam);
            this.xtraTabPage1.Controls.Add(this.labelVendor);
            this.xtraTabPage1.Controls.Add(this.labelProductName);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(1382, 509);
            this.xtraTabPage1.Text = "Overview";
            // 
            // textZombie
            // 
            this.textZombie.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textZombie.Location = new System.Drawing.Point(523, 416);
            this.textZombie.Name = "textZombie";
            this.textZombie.Size = new System.Drawing.Size(0, 16);
            this.textZombie.TabIndex = 67;
            // 
            // textTotal
            // 
            this.textTotal.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textTotal.Location = new System.Drawing.Point(523, 393);
            this.textTotal.Name = "textTotal";
            this.textTotal.Size = new System.Drawing.Size(0, 16);
            this.textTotal.TabIndex = 66;
            // 
            // textSecure
            // 
            this.textSecure.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textSecure.Appearance.Options.UseTextOptions = true;
            this.textSecure.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textSecure.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textSecure.Location = new System.Drawing.Point(523, 359);
            this.textSecure.Name = "textSecure";
            this.textSecure.Size = new System.Drawing.Size(0, 16);
            this.textSecure.TabIndex = 65;
            // 
            // textEndOfLife
            // 
            this.textEndOfLife.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textEndOfLife.Appearance.Options.UseTextOptions = true;
            this.textEndOfLife.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textEndOfLife.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textEndOfLife.LineVisible = true;
            this.textEndOfLife.Location = new System.Drawing.Point(523, 337);
            this.textEndOfLife.Name = "textEndOfLife";
            this.textEndOfLife.Size = new System.Drawing.Size(0, 16);
            this.textEndOfLife.TabIndex = 64;
            // 
            // chartVersionStats
            // 
            this.chartVersionStats.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chartVersionStats.Legend.Name = "Default Legend";
            this.chartVersionStats.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartVersionStats.Location = new System.Drawing.Point(926, 0);
            this.chartVersionStats.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.chartVersionStats.Name = "chartVersionStats";
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.Name = "Overall Agent Statistics";
            seriesTitle1.Visibility = DevExpress.Utils.DefaultBoolean.False;
            pieSeriesView1.Titles.AddRange(new DevExpress.XtraCharts.SeriesTitle[] {
            seriesTitle1});
            series1.View = pieSeriesView1;
            this.chartVersionStats.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1};
            this.chartVersionStats.Size = new System.Drawing.Size(456, 409);
            this.chartVersionStats.TabIndex = 63;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Location = new System.Drawing.Point(24, 393);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(37, 16);
            this.labelControl5.TabIndex = 59;
            this.labelControl5.Text = "Total:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(24, 359);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(45, 16);
            this.labelControl4.TabIndex = 58;
            this.labelControl4.Text = "Secure:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(23, 315);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(54, 16);
            this.labelControl1.TabIndex = 57;
            this.labelControl1.Text = "Insecure:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(23, 337);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(69, 16);
            this.labelControl2.TabIndex = 56;
            this.labelControl2.Text = "End-Of-Life:";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(23, 293);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(115, 16);
            this.labelControl3.TabIndex = 55;
            this.labelControl3.Text = "State of Products";
            // 
            // separatorControl1
            // 
            this.separatorControl1.Location = new System.Drawing.Point(-1, 381);
            this.separatorControl1.Name = "separatorControl1";
            this.separatorControl1.Size = new System.Drawing.Size(578, 19);
            this.separatorControl1.TabIndex = 54;
            // 
            // textInsecure
            // 
            this.textInsecure.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textInsecure.Appearance.Options.UseTextOptions = true;
            this.textInsecure.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textInsecure.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textInsecure.LineVisible = true;
            this.textInsecure.Location = new System.Drawing.Point(523, 315);
            this.textInsecure.Name = "textInsecure";
            this.textInsecure.Size = new System.Drawing.Size(0, 16);
            this.textInsecure.TabIndex = 53;
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(24, 234);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(130, 16);
            this.labelType.TabIndex = 52;
            this.labelType.Text = "Welrotec System Score:";
            // 
            // textVulnerabilities
            // 
            this.textVulnerabilities.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textVulnerabilities.Appearance.Options.UseTextOptions = true;
            this.textVulnerabilities.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textVulnerabilities.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textVulnerabilities.LineVisible = true;
            this.textVulnerabilities.Location = new System.Drawing.Point(523, 256);
            this.textVulnerabilities.Name = "textVulnerabilities";
            this.textVulnerabilities.Size = new System.Drawing.Size(0, 16);
            this.textVulnerabilities.TabIndex = 50;
            // 
            // textSystemScore
            // 
            this.textSystemScore.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textSystemScore.Appearance.Options.UseTextOptions = true;
            this.textSystemScore.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textSystemScore.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textSystemScore.LineVisible = true;
            this.textSystemScore.Location = new System.Drawing.Point(523, 234);
            this.textSystemScore.Name = "textSystemScore";
            this.textSystemScore.Size = new System.Drawing.Size(0, 16);
            this.textSystemScore.TabIndex = 49;
            // 
            // textLastScan
            // 
            this.textLastScan.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textLastScan.Appearance.Options.UseTextOptions = true;
            this.textLastScan.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textLastScan.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textLastScan.LineVisible = true;
            this.textLastScan.Location = new System.Drawing.Point(523, 137);
            this.textLastScan.Name = "textLastScan";
            this.textLastScan.Size = new System.Drawing.Size(0, 16);
            this.textLastScan.TabIndex = 48;
            // 
            // textScansConducted
            // 
            this.textScansConducted.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textScansConducted.Appearance.Options.UseTextOptions = true;
            this.textScansConducted.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textScansConducted.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textScansConducted.LineVisible = true;
            this.textScansConducted.Location = new System.Drawing.Point(523, 181);
            this.textScansConducted.Name = "textScansConducted";
            this.textScansConducted.Size = new System.Drawing.Size(0, 16);
            this.textScansConducted.TabIndex = 47;
            // 
            // textLastScanType
            // 
            this.textLastScanType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textLastScanType.Appearance.Options.UseTextOptions = true;
            this.textLastScanType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textLastScanType.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textLastScanType.LineVisible = true;
            this.textLastScanType.Location = new System.Drawing.Point(523, 159);
            this.textLastScanType.Name = "textLastScanType";
            this.textLastScanType.Size = new System.Drawing.Size(0, 16);
            this.textLastScanType.TabIndex = 46;
            // 
            // textSite
            // 
            this.textSite.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textSite.Appearance.Options.UseTextOptions = true;
            this.textSite.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textSite.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textSite.LineVisible = true;
            this.textSite.Location = new System.Drawing.Point(523, 82);
            this.textSite.Name = "textSite";
            this.textSite.Size = new System.Drawing.Size(0, 16);
            this.textSite.TabIndex = 45;
            // 
            // textDomain
            // 
            this.textDomain.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textDomain.Appearance.Options.UseTextOptions = true;
            this.textDomain.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textDomain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textDomain.LineVisible = true;
            this.textDomain.Location = new System.Drawing.Point(523, 60);
            this.textDomain.Name = "textDomain";
            this.textDomain.Size = new System.Drawing.Size(0, 16);
            this.textDomain.TabIndex = 44;
            // 
            // textHost
            // 
            this.textHost.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textHost.Appearance.Options.UseTextOptions = true;
            this.textHost.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.textHost.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textHost.LineVisible = true;
            this.textHost.Location = new System.Drawing.Point(523, 38);
            this.textHost.Name = "textHost";
            this.textHost.Size = new System.Drawing.Size(0, 16);
            this.textHost.TabIndex = 43;
            // 
            // labelDownload
            // 
            this.labelDownload.Location = new System.Drawing.Point(24, 256);
            this.labelDownload.Name = "labelDownload";
            this.labelDownload.Size = new System.Drawing.Size(85, 16);
            this.labelDownload.TabIndex = 41;
            this.labelDownload.Text = "Vulnerabilities:";
            // 
            // labelDeployReady
            // 
            this.labelDeployReady.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.labelDeployReady.Appearance.Options.UseFont = true;
            this.labelDeployReady.Location = new System.Drawing.Point(24, 212);
            this.labelDeployReady.Name = "labelDeployReady";
            this.labelDeployReady.Size = new System.Drawing.Size(147, 16);
            this.labelDeployReady.TabIndex = 40;
            this.labelDeployReady.Text = "Score && Vulnerabilities";
            // 
            // labelUninstallParam
            // 
            this.labelUninstallParam.Location = new System.Drawing.Point(24, 137);
            this.labelUninstallParam.Name = "labelUninstallParam";
            this.labelUninstallParam.Size = new System.Drawing.Size(60, 16);
            this.labelUninstallParam.TabIndex = 37;
            this.labelUninstallParam.Text = "Last Scan:";
            // 
            // labelFileSize
            // 
            this.labelFileSize.Location = new System.Drawing.Point(24, 159);
            this.labelFileSize.Name = "labelFileSize";
            this.labelFileSize.Size = new System.Drawing.Size(92, 16);
            this.labelFileSize.TabIndex = 38;
            this.labelFileSize.Text = "Last Scan Type:";
            // 
            // labelDateModified
            // 
            this.labelDateModified.Location = new System.Drawing.Point(24, 181);
            this.labelDateModified.Name = "labelDateModified";
            this.labelDateModified.Size = new System.Drawing.Size(103, 16);
            this.labelDateModified.TabIndex = 39;
            this.labelDateModified.Text = "Scans Conducted:";
            // 
            // labelPatchedVersion
            // 
            this.labelPatchedVersion.Location = new System.Drawing.Point(24, 60);
            this.labelPatchedVersion.Name = "labelPatchedVersion";
            this.labelPatchedVersion.Size = new System.Drawing.Size(48, 16);
            this.labelPatchedVersion.TabIndex = 34;
            this.labelPatchedVersion.Text = "Domain:";
            // 
            // labelArchitecture
            // 
            this.labelArchitecture.Location = new System.Drawing.Point(24, 82);
            this.labelArchitecture.Name = "labelArchitecture";
            this.labelArchitecture.Size = new System.Drawing.Size(27, 16);
            this.labelArchitecture.TabIndex = 35;
            this.labelArchitecture.Text = "Site:";
            // 
            // labelSilentParam
            // 
            this.labelSilentParam.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.labelSilentParam.Appearance.Options.UseFont = true;
            this.labelSilentParam.Location = new System.Drawing.Point(24, 115);
            this.labelSilentParam.Name = "labelSilentParam";
            this.labelSilentParam.Size = new System.Drawing.Size(79, 16);
            this.labelSilentParam.TabIndex = 36;
            this.labelSilentParam.Text = "Scan Details";
            // 
            // labelVendor
            // 
            this.labelVendor.Location = new System.Drawing.Point(24, 38);
            this.labelVendor.Name = "labelVendor";
            this.labelVendor.Size = new System.Drawing.Size(30, 16);
            this.labelVendor.TabIndex = 33;
            this.labelVendor.Text = "Host:";
            // 
            // labelProductName
            // 
            this.labelProductName.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.labelProductName.Appearance.Options.UseFont = true;
            this.labelProductName.Location = new System.Drawing.Point(24, 16);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(78, 16);
            this.labelProductName.TabIndex = 32;
            this.labelProductName.Text = "Host Details";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.panelControl1);
            this.xtraTabPage2.Controls.Add(this.gridControlHostScanResult);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(1382, 509);
            this.xtraTabPage2.Text = "Scan Result";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.checkEditInsecure);
            this.panelControl1.Controls.Add(this.checkEditEndOfLife);
            this.panelControl1.Controls.Add(this.checkEditSecure);
            this.panelControl1.Location = new System.Drawing.Point(-1, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1383, 28);
            this.panelControl1.TabIndex = 1;
            // 
            // checkEditInsecure
            // 
            this.checkEditInsecure.EditValue = true;
            this.checkEditInsecure.Location = new System.Drawing.Point(230, 3);
            this.checkEditInsecure.Name = "checkEditInsecure";
            this.checkEditInsecure.Properties.Caption = "Insecure";
            this.checkEditInsecure.Size = new System.Drawing.Size(94, 21);
            this.checkEditInsecure.TabIndex = 2;
            this.checkEditInsecure.CheckedChanged += new System.EventHandler(this.checkEditInsecure_CheckedChanged);
            // 
            // checkEditEndOfLife
            // 
            this.checkEditEndOfLife.EditValue = true;
            this.checkEditEndOfLife.Location = new System.Drawing.Point(114, 3);
            this.checkEditEndOfLife.Name = "checkEditEndOfLife";
            this.checkEditEndOfLife.Properties.Caption = "End-Of-Life";
            this.checkEditEndOfLife.Size = new System.Drawing.Size(94, 21);
            this.checkEditEndOfLife.TabIndex = 1;
            this.checkEditEndOfLife.CheckedChanged += new System.EventHandler(this.checkEditEndOfLife_CheckedChanged);
            // 
            // checkEditSecure
            // 
            this.checkEditSecure.EditValue = true;
            this.checkEditSecure.Location = new System.Drawing.Point(5, 3);
            this.checkEditSecure.Name = "checkEditSecure";
            this.checkEditSecure.Properties.Caption = "Secure";
            this.checkEditSecure.Size = new System.Drawing.Size(94, 21);
            this.checkEditSecure.TabIndex = 0;
            this.checkEditSecure.CheckedChanged += new System.EventHandler(this.checkEditSecure_CheckedChanged);
            // 
            // gridControlHostScanResult
            // 
            this.gridControlHostScanResult.Location = new System.Drawing.Point(0, 28);
            this.gridControlHostScanResult.MainView = this.gridViewHostScanResult;
            this.gridControlHostScanResult.Name = "gridControlHostScanResult";
            this.gridControlHostScanResult.Size = new System.Drawing.Size(1382, 482);
            this.gridControlHostScanResult.TabIndex = 0;
            this.gridControlHostScanResult.UseEmbeddedNavigator = true;
            this.gridControlHostScanResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewHostScanResult});
            // 
            // gridViewHostScanResult
            // 
            this.gridViewHostScanResult.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ProductName,
            this.Version,
            this.State,
            this.SAID,
            this.Criticality,
            this.CvssBaseScore,
            this.ThreatScore,
            this.Issued,
            this.Vulnerabilities,
            this.Cvss2BaseScore,
            this.Cvss3BaseScore,
            this.Cvss4BaseScore,
            this.Path,
            this.VendorName,
            this.DirectDownload,
            this.SecureVersion,
            this.MissingMsKb,
            this.SoftType});
            this.gridViewHostScanResult.GridControl = this.gridControlHostScanResult;
            this.gridViewHostScanResult.Name = "gridViewHostScanResult";
            this.gridViewHostScanResult.OptionsBehavior.Editable = false;
            this.gridViewHostScanResult.OptionsFind.AlwaysVisible = true;
            this.gridViewHostScanResult.OptionsFind.FindMode = DevExpress.XtraEditors.FindMode.Always;
            this.gridViewHostScanResult.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewHostScanResult.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewHostScanResult.OptionsView.ShowGroupPanel = false;
            this.gridViewHostScanResult.OptionsView.ShowIndicator = false;
            this.gridViewHostScanResult.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewHostScanResult_RowCellStyle);
            // 
            // ProductName
            // 
            this.ProductName.Caption = "Name";
            this.ProductName.FieldName = "ProductName";
            this.ProductName.MinWidth = 25;
            this.ProductName.Name = "ProductName";
            this.ProductName.Visible = true;
            this.ProductName.VisibleIndex = 0;
            this.ProductName.Width = 234;
            // 
            // Version
            // 
            this.Version.Caption = "Version";
            this.Version.FieldName = "Version";
            this.Version.MinWidth = 25;
            this.Version.Name = "Version";
            this.Version.Visible = true;
            this.Version.VisibleIndex = 1;
            this.Version.Width = 71;
            // 
            // State
            // 
            this.State.Caption = "State";
            this.State.FieldName = "State";
            this.State.MinWidth = 25;
            this.State.Name = "State";
            this.State.Visible = true;
            this.State.VisibleIndex = 2;
            this.State.Width = 71;
            // 
            // SAID
            // 
            this.SAID.Caption = "SAID";
            this.SAID.FieldName = "SAID";
            this.SAID.MinWidth = 25;
            this.SAID.Name = "SAID";
            this.SAID.Visible = true;
            this.SAID.VisibleIndex = 3;
            this.SAID.Width = 71;
            // 
            // Criticality
            // 
            this.Criticality.Caption = "Criticality";
            this.Criticality.FieldName = "CriticalityText";
            this.Criticality.MinWidth = 25;
            this.Criticality.Name = "Criticality";
            this.Criticality.Visible = true;
            this.Criticality.VisibleIndex = 4;
            this.Criticality.Width = 71;
            // 
            // CvssBaseScore
            // 
            this.CvssBaseScore.Caption = "CVSS Base Score";
            this.CvssBaseScore.FieldName = "VulnerabilityCvssScoreAll";
            this.CvssBaseScore.MinWidth = 25;
            this.CvssBaseScore.Name = "CvssBaseScore";
            this.CvssBaseScore.Visible = true;
            this.CvssBaseScore.VisibleIndex = 5;
            this.CvssBaseScore.Width = 71;
            // 
            // ThreatScore
            // 
            this.ThreatScore.Caption = "Threat Score";
            this.ThreatScore.FieldName = "VulnerabilityThreatScore";
            this.ThreatScore.MinWidth = 25;
            this.ThreatScore.Name = "ThreatScore";
            this.ThreatScore.Visible = true;
            this.ThreatScore.VisibleIndex = 6;
            this.ThreatScore.Width = 71;
            // 
            // Issued
            // 
            this.Issued.Caption = "Issued";
            this.Issued.FieldName = "Issued";
            this.Issued.MinWidth = 25;
            this.Issued.Name = "Issued";
            this.Issued.Visible = true;
            this.Issued.VisibleIndex = 7;
            this.Issued.Width = 71;
            // 
            // Vulnerabilities
            // 
            this.Vulnerabilities.Caption = "Vulnerabilities";
            this.Vulnerabilities.FieldName = "VulnerabilityCount";
            this.Vulnerabilities.MinWidth = 25;
            this.Vulnerabilities.Name = "Vulnerabilities";
            this.Vulnerabilities.Visible = true;
            this.Vulnerabilities.VisibleIndex = 8;
            this.Vulnerabilities.Width = 71;
            // 
            // Cvss2BaseScore
            // 
            this.Cvss2BaseScore.Caption = "CVSS2 Base Score";
            this.Cvss2BaseScore.FieldName = "VulnerabilityCvssScore";
            this.Cvss2BaseScore.MinWidth = 25;
            this.Cvss2BaseScore.Name = "Cvss2BaseScore";
            this.Cvss2BaseScore.Visible = true;
            this.Cvss2BaseScore.VisibleIndex = 9;
            this.Cvss2BaseScore.Width = 71;
            // 
            // Cvss3BaseScore
            // 
            this.Cvss3BaseScore.Caption = "Cvss3 Base Score";
            this.Cvss3BaseScore.FieldName = "VulnerabilityCvss3Score";
            this.Cvss3BaseScore.MinWidth = 25;
            this.Cvss3BaseScore.Name = "Cvss3BaseScore";
            this.Cvss3BaseScore.Visible = true;
            this.Cvss3BaseScore.VisibleIndex = 10;
            this.Cvss3BaseScore.Width = 71;
            // 
            // Cvss4BaseScore
            // 
            this.Cvss4BaseScore.Caption = "Cvss4 Base Score";
            this.Cvss4BaseScore.FieldName = "VulnerabilityCvss4Score";
            this.Cvss4BaseScore.MinWidth = 25;
            this.Cvss4BaseScore.Name = "Cvss4BaseScore";
            this.Cvss4BaseScore.Visible = true;
            this.Cvss4BaseScore.VisibleIndex = 10;
            this.Cvss4BaseScore.Width = 71;
            // 
            // Path
            // 
            this.Path.Caption = "Path";
            this.Path.FieldName = "Path";
            this.Path.MinWidth = 25;
            this.Path.Name = "Path";
            this.Path.Visible = true;
            this.Path.VisibleIndex = 11;
            this.Path.Width = 71;
            // 
            // VendorName
            // 
            this.VendorName.Caption = "Vendor Name";
            this.VendorName.FieldName = "VendorName";
            this.VendorName.MinWidth = 25;
            this.VendorName.Name = "VendorName";
            this.VendorName.Visible = true;
            this.VendorName.VisibleIndex = 12;
            this.VendorName.Width = 71;
            // 
            // DirectDownload
            // 
            this.DirectDownload.Caption = "Direct Download";
            this.DirectDownload.FieldName = "DirectDownload";
            this.DirectDownload.MinWidth = 25;
            this.DirectDownload.Name = "DirectDownload";
            this.DirectDownload.Visible = true;
            this.DirectDownload.VisibleIndex = 13;
            this.DirectDownload.Width = 71;
            // 
            // SecureVersion
            // 
            this.SecureVersion.Caption = "Secure Version";
            this.SecureVersion.FieldName = "SecureVersion";
            this.SecureVersion.MinWidth = 25;
            this.SecureVersion.Name = "SecureVersion";
            this.SecureVersion.Visible = true;
            this.SecureVersion.VisibleIndex = 16;
            this.SecureVersion.Width = 81;
            // 
            // MissingMsKb
            // 
            this.MissingMsKb.Caption = "Missing MS KB";
            this.MissingMsKb.FieldName = "MissingMsKb";
            this.MissingMsKb.MinWidth = 25;
            this.MissingMsKb.Name = "MissingMsKb";
            this.MissingMsKb.Visible = true;
            this.MissingMsKb.VisibleIndex = 14;
            this.MissingMsKb.Width = 71;
            // 
            // SoftType
            // 
            this.SoftType.Caption = "Soft Type";
            this.SoftType.FieldName = "SoftType";
            this.SoftType.MinWidth = 25;
            this.SoftType.Name = "SoftType";
            this.SoftType.Visible = true;
            this.SoftType.VisibleIndex = 15;
            this.SoftType.Width = 71;
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Name = "ribbonPage2";
            this.ribbonPage2.Text = "ribbonPage2";
            // 
            // HostViewScanResultForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1382, 581);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.buttonOk);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("VpmConfigureViewForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HostViewScanResultForm";
            this.Text = "Host Information Form";
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartVersionStats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditInsecure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditEndOfLife.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSecure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlHostScanResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewHostScanResult)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
