/*
 * Shows agent deployment statistics as two DevExpress pie charts and offers a button that opens
 * the agent package wizard. LoadViewData builds a PatchUIHelper from the settings, fetches the
 * login/configuration data and then the host agent detail, and fills both charts from that detail.
 * The stored login result supplies the version text in the version chart labels and is handed to
 * the wizard. The tool view's buttons and status are switched to in-progress before loading and
 * restored afterwards on both the success and the error path.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Commands;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.Windows.Forms;
using Welrotec.PatchPublisher.API.Svm;
using DevExpress.Utils.Layout;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public class AgentDeploymentViewControl : XtraUserControl, IPatchView, ViewModels.IView
    {
        #region Private Members

        private readonly ILog logger;
        private readonly ISvmService svmService;
        private readonly ISvmApiCacheService cacheService;
        private readonly IMessageBoxService messageBoxService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IPatchPublisherToolView patchPublisherToolView;
        private readonly IDistributionService distributionService;

        /// <summary>
        /// Replaced by a new helper on every LoadViewData call, and null until the first call.
        /// </summary>
        private PatchUIHelper patchUIHelper;
        #endregion

        #region Public Members

        /// <summary>
        /// Returns the PatchView type
        /// </summary>
        public PatchViewType ViewType { get { return PatchViewType.AgentDeployment; } }

        public object RowSelected { get; set; }

        /// <summary>
        /// Set by LoadViewData. It stays null before a load or when GetConfigureViewData throws, so
        /// readers use null-conditional access or pass it on as is.
        /// </summary>
        private SvmCheckLoginResult SvmCheckLoginResult { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public AgentDeploymentViewControl(ISvmService svmService, ISvmApiCacheService cacheService, IMessagePublisher messagePublisher,
            IMessageBoxService messageBoxService, ILog logger, IPatchPublisherToolView patchPublisherToolView, IDistributionService distributionService)
        {
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
            this.logger = logger;
            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.patchPublisherToolView = patchPublisherToolView;
            this.distributionService = distributionService;
            this.svmService = svmService;
            this.cacheService = cacheService;
        }

        /// <summary>
        /// Populates the View's controls with SAI data
        /// </summary>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            patchPublisherToolView.HandleButtonStatus(ViewStatus.InProgress);
            patchPublisherToolView.SetProcessingStatus();

            // The using scope spans both awaited loads, so it is disposed only after the charts
            // are filled or an error message is shown.
            using (new CursorWait(false, true, null))
            {
                // Progress<T> captures the current synchronization context when it is constructed.
                // When this runs on the UI thread, ReportProgress callbacks are posted back to
                // that thread.
                Progress<ProgressData> progress = new Progress<ProgressData>(messagePublisher.ReportProgress);

                try
                {
                    this.patchUIHelper = new PatchUIHelper(settings, svmService, cacheService, progress);
                    // This must come before chart filling, because FillChartVersionStats reads
                    // CsiaVersion from this result.
                    SvmCheckLoginResult = await patchUIHelper.GetConfigureViewData();

                    SvmHostAgentDetail svmHostAgentDetail = await patchUIHelper.LoadAgentDeploymentViewData();
                    // A null detail is treated as an expired session. The charts then keep
                    // whatever series they already had.
                    if (svmHostAgentDetail == null)
                    {
                        messageBoxService.ShowSessionExpiredError();
                    }
                    else
                    {
                        FillChartAgentStats(svmHostAgentDetail);
                        FillChartVersionStats(svmHostAgentDetail);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from either load or from chart filling is logged and replaced
                    // by a generic message. Because it is swallowed here, the status reset below
                    // still runs.
                    logger.LogException(ex);
                    messageBoxService.ShowError("No results found. Please check the logs for more info.", "Error!");
                }
            }

            patchPublisherToolView.SetReadyStatus();
            patchPublisherToolView.HandleButtonStatus(ViewStatus.Completed);
        }

        private void FillChartAgentStats(SvmHostAgentDetail detail)
        {
            // Clearing first makes a repeated load replace the series instead of stacking a second
            // pie. It also removes the designer-created series.
            chartInstallationStats.Series.Clear();
            Series series = GetSeriesWithDefaultConfiguration("Overall Agent Installation Statistics");

            series.Points.Add(new SeriesPoint("Agent Installed", new double[] { detail.NumberOfHostsWithAgent }));
            series.Points.Add(new SeriesPoint("Agent Not Installed", new double[] { detail.NumberOfHostsWithoutAgent }));

            chartInstallationStats.Series.Add(series);
        }

        private void FillChartVersionStats(SvmHostAgentDetail detail)
        {
            chartVersionStats.Series.Clear();
            Series series = GetSeriesWithDefaultConfiguration("Version Statistics for Installed Agents");
            series.Points.Add(new SeriesPoint($"(≥ v.{SvmCheckLoginResult?.CsiaVersion})", new double[] { detail.NumberOfHostsWithNewestAgent }));
            series.Points.Add(new SeriesPoint($"(≥ v.7.0.0.0 & < v.{SvmCheckLoginResult?.CsiaVersion})", new double[] { detail.NumberOfHostsWithOlderAgent }));
            series.Points.Add(new SeriesPoint("(< v.7.0.0.0)", new double[] { detail.NumberOfHostsWithOutdatedAgent }));

            chartVersionStats.Series.Add(series);
        }

        private Series GetSeriesWithDefaultConfiguration(string name)
        {
            Series series = new Series(name, DevExpress.XtraCharts.ViewType.Pie);
            // {A} is the point argument and {V} its value. For example, 42 hosts with an agent
            // show "Agent Installed: 42".
            series.Label.TextPattern = "{A}: {V}";
            ((PieSeriesLabel)series.Label).Position = PieSeriesLabelPosition.Inside;
            ((PieSeriesLabel)series.Label).ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;

            // The pie total label sums the point values. With 42 and 8 hosts, the F2 pattern
            // renders "Total" and then "50.00" on the next line.
            PieTotalLabel totalLabel = ((PieSeriesView)series.View).TotalLabel;
            totalLabel.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.GraphicsUnit.Point);
            totalLabel.TextColor = System.Drawing.Color.White;
            totalLabel.Visible = true;
            totalLabel.TextPattern = "Total \n{TV:F2}";

            return series;
        }

        /// <summary>
        /// Saves the data in the View's controls
        /// </summary>
        public void SaveViewData()
        {
        }

        /// <summary>
        /// Sets the View's data source
        /// </summary>
        public void SetDataSource()
        {
        }

        #endregion

        #region Private Methods

        private async void CreateAgentPackageButton_Click(object sender, EventArgs e)
        {
            // The wizard receives this view's login result through the initializer, which may be
            // null if no load has completed.
            SpsPatchWizardForm patchWizardForm = new SpsPatchWizardForm(null, SpsPackageType.AgentDeployment, messagePublisher,
                messageBoxService, svmService, cacheService, patchPublisherToolView, distributionService)
            {
                SvmCheckLoginResult = this.SvmCheckLoginResult
            };
            // Defaults are awaited before the modal ShowDialog, which blocks until the wizard
            // closes.
            await patchWizardForm.LoadDefaultData();
            patchWizardForm.ShowDialog();
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private TablePanel labelHostsWithAgent;
        private TablePanel tablePanel2;
        private LabelControl labelControl6;
        private LabelControl labelControl5;
        private LabelControl labelControl1;
        private ChartControl chartInstallationStats;
        private TablePanel tablePanel1;
        private ChartControl chartVersionStats;
        private TablePanel tablePanel3;
        private SimpleButton CreateAgentPackage;
        private TablePanel tablePanel5;
        private LabelControl labelControl3;
        private LabelControl labelControl2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer component container is disposed here. The injected services are
            // not disposed by this control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The root table panel, despite its name, stacks four rows. These hold the header with the
        /// package button, the intro and note labels, the two chart titles, and the two charts side
        /// by side. The series configured here are cleared and replaced when data loads.
        /// </summary>
        private void InitializeComponent()
        {
            Series series1 = new Series();
            PieSeriesView pieSeriesView1 = new PieSeriesView();
            SeriesTitle seriesTitle1 = new SeriesTitle();
            Series series2 = new Series();
            PieSeriesView pieSeriesView2 = new PieSeriesView();
            SeriesTitle seriesTitle2 = new SeriesTitle();
            this.labelHostsWithAgent = new TablePanel();
            this.tablePanel5 = new TablePanel();
            this.labelControl3 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.tablePanel3 = new TablePanel();
            this.CreateAgentPackage = new SimpleButton();
            this.labelControl1 = new LabelControl();
            this.tablePanel1 = new TablePanel();
            this.chartVersionStats = new ChartControl();
            this.chartInstallationStats = new ChartControl();
            this.tablePanel2 = new TablePanel();
            this.labelControl6 = new LabelControl();
            this.labelControl5 = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.labelHostsWithAgent)).BeginInit();
            this.labelHostsWithAgent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel5)).BeginInit();
            this.tablePanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel3)).BeginInit();
            this.tablePanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartVersionStats)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartInstallationStats)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel2)).BeginInit();
            this.tablePanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelHostsWithAgent
            // 
            this.labelHostsWithAgent.Appearance.Options.UseFont = true;
            this.labelHostsWithAgent.Columns.AddRange(new TablePanelColumn[] {
            new TablePanelColumn(TablePanelEntityStyle.Relative, 55F)});
            this.labelHostsWithAgent.Controls.Add(this.tablePanel5);
            this.labelHostsWithAgent.Controls.Add(this.tablePanel3);
            this.labelHostsWithAgent.Controls.Add(this.tablePanel1);
            this.labelHostsWithAgent.Controls.Add(this.tablePanel2);
            this.labelHostsWithAgent.Location = new System.Drawing.Point(0, 0);
            this.labelHostsWithAgent.Name = "labelHostsWithAgent";
            this.labelHostsWithAgent.Rows.AddRange(new TablePanelRow[] {
            new TablePanelRow(TablePanelEntityStyle.Relative, 15F),
            new TablePanelRow(TablePanelEntityStyle.Relative, 15F),
            new TablePanelRow(TablePanelEntityStyle.Relative, 10.06F),
            new TablePanelRow(TablePanelEntityStyle.Relative, 104.94F)});
            this.labelHostsWithAgent.Size = new System.Drawing.Size(1300, 600);
            this.labelHostsWithAgent.TabIndex = 0;
            // 
            // tablePanel5
            // 
            this.tablePanel5.Appearance.Options.UseFont = true;
            this.labelHostsWithAgent.SetColumn(this.tablePanel5, 0);
            this.tablePanel5.Columns.AddRange(new TablePanelColumn[] {
            new TablePanelColumn(TablePanelEntityStyle.Relative, 50F),
            new TablePanelColumn(TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel5.Controls.Add(this.labelControl3);
            this.tablePanel5.Controls.Add(this.labelControl2);
            this.tablePanel5.Dock = DockStyle.Left;
            this.tablePanel5.Location = new System.Drawing.Point(3, 127);
            this.tablePanel5.Name = "tablePanel5";
            this.labelHostsWithAgent.SetRow(this.tablePanel5, 2);
            this.tablePanel5.Rows.AddRange(new TablePanelRow[] {
            new TablePanelRow(TablePanelEntityStyle.Relative, 26F)});
            this.tablePanel5.Size = new System.Drawing.Size(1294, 36);
            this.tablePanel5.TabIndex = 6;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.tablePanel5.SetColumn(this.labelControl3, 1);
            this.labelControl3.Dock = DockStyle.Bottom;
            this.labelControl3.Location = new System.Drawing.Point(650, 6);
            this.labelControl3.Name = "labelControl3";
            this.tablePanel5.SetRow(this.labelControl3, 0);
            this.labelControl3.Size = new System.Drawing.Size(417, 27);
            this.labelControl3.TabIndex = 1;
            this.labelControl3.Text = "Version Statistics for Installed Agents";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.tablePanel5.SetColumn(this.labelControl2, 0);
            this.labelControl2.Dock = DockStyle.Bottom;
            this.labelControl2.Location = new System.Drawing.Point(3, 6);
            this.labelControl2.Name = "labelControl2";
            this.tablePanel5.SetRow(this.labelControl2, 0);
            this.labelControl2.Size = new System.Drawing.Size(259, 27);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Overall Agent Statistics";
            // 
            // tablePanel3
            // 
            this.tablePanel3.Appearance.Options.UseFont = true;
            this.labelHostsWithAgent.SetColumn(this.tablePanel3, 0);
            this.tablePanel3.Columns.AddRange(new TablePanelColumn[] {
            new TablePanelColumn(TablePanelEntityStyle.Relative, 12.12F),
            new TablePanelColumn(TablePanelEntityStyle.Relative, 47.88F)});
            this.tablePanel3.Controls.Add(this.CreateAgentPackage);
            this.tablePanel3.Controls.Add(this.labelControl1);
            this.tablePanel3.Dock = DockStyle.Top;
            this.tablePanel3.Location = new System.Drawing.Point(3, 3);
            this.tablePanel3.Name = "tablePanel3";
            this.labelHostsWithAgent.SetRow(this.tablePanel3, 0);
            this.tablePanel3.Rows.AddRange(new TablePanelRow[] {
            new TablePanelRow(TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel3.Size = new System.Drawing.Size(1294, 52);
            this.tablePanel3.TabIndex = 4;
            // 
            // CreateAgentPackage
            // 
            this.tablePanel3.SetColumn(this.CreateAgentPackage, 1);
            this.CreateAgentPackage.Dock = DockStyle.Right;
            this.CreateAgentPackage.Location = new System.Drawing.Point(1115, 3);
            this.CreateAgentPackage.Name = "CreateAgentPackage";
            this.tablePanel3.SetRow(this.CreateAgentPackage, 0);
            this.CreateAgentPackage.Size = new System.Drawing.Size(176, 46);
            this.CreateAgentPackage.TabIndex = 1;
            this.CreateAgentPackage.Text = "Create Agent Package";
            this.CreateAgentPackage.Click += new System.EventHandler(this.CreateAgentPackageButton_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.tablePanel3.SetColumn(this.labelControl1, 0);
            this.labelControl1.Location = new System.Drawing.Point(3, 11);
            this.labelControl1.Name = "labelControl1";
            this.tablePanel3.SetRow(this.labelControl1, 0);
            this.labelControl1.Size = new System.Drawing.Size(191, 29);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Agent Summary";
            // 
            // tablePanel1
            // 
            this.labelHostsWithAgent.SetColumn(this.tablePanel1, 0);
            this.tablePanel1.Columns.AddRange(new TablePanelColumn[] {
            new TablePanelColumn(TablePanelEntityStyle.Relative, 50F),
            new TablePanelColumn(TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel1.Controls.Add(this.chartVersionStats);
            this.tablePanel1.Controls.Add(this.chartInstallationStats);
            this.tablePanel1.Dock = DockStyle.Left;
            this.tablePanel1.Location = new System.Drawing.Point(3, 169);
            this.tablePanel1.Name = "tablePanel1";
            this.labelHostsWithAgent.SetRow(this.tablePanel1, 3);
            this.tablePanel1.Rows.AddRange(new TablePanelRow[] {
            new TablePanelRow(TablePanelEntityStyle.Relative, 26F)});
            this.tablePanel1.Size = new System.Drawing.Size(1294, 428);
            this.tablePanel1.TabIndex = 3;
            // 
            // chartVersionStats
            // 
            this.tablePanel1.SetColumn(this.chartVersionStats, 1);
            this.chartVersionStats.Dock = DockStyle.Fill;
            this.chartVersionStats.Legend.Name = "Default Legend";
            this.chartVersionStats.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartVersionStats.Location = new System.Drawing.Point(650, 3);
            this.chartVersionStats.Name = "chartVersionStats";
            this.tablePanel1.SetRow(this.chartVersionStats, 0);
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.Name = "Overall Agent Statistics";
            seriesTitle1.Visibility = DevExpress.Utils.DefaultBoolean.False;
            pieSeriesView1.Titles.AddRange(new SeriesTitle[] {
            seriesTitle1});
            series1.View = pieSeriesView1;
            this.chartVersionStats.SeriesSerializable = new Series[] {
            series1};
            this.chartVersionStats.Size = new System.Drawing.Size(641, 422);
            this.chartVersionStats.TabIndex = 2;
            // 
            // chartInstallationStats
            // 
            this.tablePanel1.SetColumn(this.chartInstallationStats, 0);
            this.chartInstallationStats.Dock = DockStyle.Fill;
            this.chartInstallationStats.Legend.Name = "Default Legend";
            this.chartInstallationStats.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartInstallationStats.Location = new System.Drawing.Point(3, 3);
            this.chartInstallationStats.Name = "chartInstallationStats";
            this.tablePanel1.SetRow(this.chartInstallationStats, 0);
            series2.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            series2.Name = "Overall Agent Statistics";
            seriesTitle2.Visibility = DevExpress.Utils.DefaultBoolean.False;
            pieSeriesView2.Titles.AddRange(new SeriesTitle[] {
            seriesTitle2});
            series2.View = pieSeriesView2;
            this.chartInstallationStats.SeriesSerializable = new Series[] {
            series2};
            this.chartInstallationStats.Size = new System.Drawing.Size(641, 422);
            this.chartInstallationStats.TabIndex = 1;
            // 
            // tablePanel2
            // 
            this.tablePanel2.Appearance.Options.UseFont = true;
            this.labelHostsWithAgent.SetColumn(this.tablePanel2, 0);
            this.tablePanel2.Columns.AddRange(new TablePanelColumn[] {
            new TablePanelColumn(TablePanelEntityStyle.Relative, 55F)});
            this.tablePanel2.Controls.Add(this.labelControl6);
            this.tablePanel2.Controls.Add(this.labelControl5);
            this.tablePanel2.Dock = DockStyle.Top;
            this.tablePanel2.Location = new System.Drawing.Point(3, 65);
            this.tablePanel2.Name = "tablePanel2";
            this.labelHostsWithAgent.SetRow(this.tablePanel2, 1);
            this.tablePanel2.Rows.AddRange(new TablePanelRow[] {
            new TablePanelRow(TablePanelEntityStyle.Absolute, 26F),
            new TablePanelRow(TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel2.Size = new System.Drawing.Size(1294, 56);
            this.tablePanel2.TabIndex = 1;
            // 
            // labelControl6
            // 
            this.tablePanel2.SetColumn(this.labelControl6, 0);
            this.labelControl6.Location = new System.Drawing.Point(3, 31);
            this.labelControl6.Name = "labelControl6";
            this.tablePanel2.SetRow(this.labelControl6, 1);
            this.labelControl6.Size = new System.Drawing.Size(1160, 19);
            this.labelControl6.TabIndex = 3;
            this.labelControl6.Text = "NOTE: The statistics are based on scan results thus may be out of synchronisation with your WSUS/System Center server if a scan has not been recently performed.";
            // 
            // labelControl5
            // 
            this.tablePanel2.SetColumn(this.labelControl5, 0);
            this.labelControl5.Location = new System.Drawing.Point(3, 3);
            this.labelControl5.Name = "labelControl5";
            this.tablePanel2.SetRow(this.labelControl5, 0);
            this.labelControl5.Size = new System.Drawing.Size(709, 19);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "Below is a summary of the Software Vulnerability Manager Agents currently installed in the network.";
            // 
            // AgentDeploymentViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelHostsWithAgent);
            this.Margin = new Padding(4);
            this.Name = "AgentDeploymentViewControl";
            this.Size = new System.Drawing.Size(1300, 603);
            ((System.ComponentModel.ISupportInitialize)(this.labelHostsWithAgent)).EndInit();
            this.labelHostsWithAgent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel5)).EndInit();
            this.tablePanel5.ResumeLayout(false);
            this.tablePanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel3)).EndInit();
            this.tablePanel3.ResumeLayout(false);
            this.tablePanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartVersionStats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartInstallationStats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel2)).EndInit();
            this.tablePanel2.ResumeLayout(false);
            this.tablePanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
