/*
 * Shows the host details and the scan result grid for the ProductHost currently selected in
 * patchView. LoadViewData builds a PatchUIHelper from the settings, then fills the overview labels
 * and pie chart, then binds the scan results, then hides the DirectDownload column. The shared
 * requestContextdata object is rewritten from the Secure, End-Of-Life and Insecure check boxes
 * before every scan result load, both at startup and whenever one of those boxes changes. Grid
 * cells in the criticality and state columns are colored from each row's text.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.Controls.Core;
using DevExpress.XtraCharts;
using System.Drawing;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class HostViewScanResultForm : DevExpress.XtraEditors.XtraForm, IView
    {
        #region Private Variables
        readonly IMessagePublisher messagePublisher;
        private readonly ISvmService svmService;
        private readonly ISvmApiCacheService cacheService;
        private readonly IProgress<ProgressData> progress;
        private readonly ILog logger;
        private readonly IPatchView patchView;
        private readonly IPatchPublisherToolView patchPublisherToolView;
        protected readonly IMessageBoxService messageBoxService;
        /// <summary>
        /// Replaced only when LoadViewData receives non-null settings, so a null argument keeps
        /// whatever value was stored before.
        /// </summary>
        private IPatchPublisherSettings toolSettings;
        /// <summary>
        /// Rebuilt on every LoadViewData call; both load methods depend on it, so LoadViewData must
        /// run before them.
        /// </summary>
        private PatchUIHelper uiHelper;
        #endregion Private Variables

        #region Constructor
        public HostViewScanResultForm(
            IPatchView patchView,
            ISvmService svmService,
            ISvmApiCacheService cacheService,
            IMessagePublisher messagePublisher,
            IMessageBoxService messageBoxService,
            ILog logger,
            IPatchPublisherToolView patchPublisherToolView,
            IProgress<ProgressData> progress)
        {
            // Runs before the fields are assigned so that every designer control exists before any
            // other member touches it.
            this.InitializeComponent();
            this.logger = logger;
            this.patchView = patchView;
            this.patchPublisherToolView = patchPublisherToolView;
            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.svmService = svmService;
            this.cacheService = cacheService;
            this.progress = progress;
        }
        #endregion Constructor  

        #region Public Methods      
        /// <summary>
        /// Order matters: the overview loads first, then the scan results, and only then
        /// ShowHideColumns, which hides a column after the grid has data. All three steps run under
        /// one wait cursor.
        /// </summary>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            using (new CursorWait())
            {
                if (settings != null)
                {
                    this.toolSettings = settings;
                }

                this.uiHelper = new PatchUIHelper(this.toolSettings, this.svmService,
                this.cacheService, this.progress);
                await this.LoadPatchInformationView();
                await this.LoadScanResultView(this.GetHostConfigRequestContext(this.requestContextdata));
                this.ShowHideColumns();
            }
        }


        /// <summary>
        /// Returns without a message when no ProductHost row is selected. A null result shows an
        /// error and leaves the grid's previous DataSource in place.
        /// </summary>
        private async Task LoadScanResultView(HostConfigRequestContext requestContext)
        {
            ProductHost selectedPatchRow = this.patchView.RowSelected as ProductHost;
            if (selectedPatchRow == null)
            {
                return;
            }

            using (new CursorWait())
            {
                // The request context carries the three filter flags as the lowercase strings
                // "true" or "false".
                var result = await this.uiHelper.GetHostScanResults<HostScanData>(selectedPatchRow.NsiDeviceId, requestContext);

                if (result != null)
                {
                    this.gridControlHostScanResult.DataSource = result;
                }
                else
                {
                    this.messageBoxService.ShowError("No Scan results found. Please check the logs for more info.", "Error!");
                }
            }
        }

        /// <summary>
        /// Returns without a message when no ProductHost row is selected or the helper returns
        /// null. Each label gets the same string as both its text and its tooltip.
        /// </summary>
        public async Task LoadPatchInformationView()
        {
            ProductHost selectedPatchRow = this.patchView.RowSelected as ProductHost;
            if (selectedPatchRow == null)
            {
                return;
            }

            using (new CursorWait())
            {
                var result = await this.uiHelper.GetHostDetails<HostOverview>(selectedPatchRow.NsiDeviceId);
                if (result == null)
                {
                    return;
                }

                // The form caption becomes the host name, replacing the designer's title.
                this.Text = result.Data.HostInfo.Host;
                textHost.Text = textHost.ToolTip = result.Data.HostInfo.Host;
                textDomain.Text = textDomain.ToolTip = result.Data.HostInfo.LanGroup;
                textSite.Text = textSite.ToolTip = result.Data.Group.Name;
                textLastScanType.Text = textLastScanType.ToolTip = result.Data.HostInfo.ScanType;
                textScansConducted.Text = textScansConducted.ToolTip = result.Data.HostInfo.NoScans;
                textLastScan.Text = textLastScan.ToolTip = result.Data.HostInfo.Updated;
                textSystemScore.Text = textSystemScore.ToolTip = result.Data.HostInfo.Score + "%";
                textVulnerabilities.Text = textVulnerabilities.ToolTip = result.Data.Vulnerabilities;
                textInsecure.Text = textInsecure.ToolTip = result.Data?.HostInfo?.NoInsecure.ToString();
                textSecure.Text = textSecure.ToolTip = result.Data?.HostInfo?.NoPatched.ToString();
                textEndOfLife.Text = textEndOfLife.ToolTip = result.Data?.HostInfo?.NoEol.ToString();
                textTotal.Text = textTotal.ToolTip = result.Data?.HostInfo?.NoTotal.ToString();

                // When NoZombie is blank, the label keeps its empty designer text and shows
                // nothing.
                if (!string.IsNullOrWhiteSpace(result.Data.HostInfo.NoZombie))
                {
                    textZombie.Text = textZombie.ToolTip = "( + " + result.Data.HostInfo.NoZombie + " Zombie Files )";
                }

                this.FillChartVersionStats(result);
            }
        }

        private void FillChartVersionStats(HostOverview result)
        {
            // Clearing first drops the designer's series and any earlier series, so the chart
            // holds only this one pie.
            this.chartVersionStats.Series.Clear();
            Series series = GetSeriesWithDefaultConfiguration("Overall Agent Installation Statistics");

            double patched = result.Data.HostInfo.NoPatched;
            double eol = result.Data.HostInfo.NoEol;
            double total = result.Data.HostInfo.NoTotal;
            // Each count becomes a percentage of the total. For example, with NoPatched 1, NoEol 1
            // and NoTotal 3, both values become 33.33.
            patched = (patched / total) * 100;
            eol = (eol / total) * 100;
            // Insecure is the remainder after rounding, not NoInsecure, so the three slices always
            // add to 100. In the example above, 100 - (33 + 33) gives 34. Math.Round uses banker's
            // rounding, so 12.5 becomes 12.
            double insecure = 100 - (Math.Round(patched) + Math.Round(eol));

            var seriesPointPatched = new SeriesPoint("Secure", (int)Math.Round(patched)) { Color = Color.LimeGreen };
            series.Points.Add(seriesPointPatched);
            var seriesPointEolted = new SeriesPoint("End of Life", (int)Math.Round(eol)) { Color = Color.Yellow };
            series.Points.Add(seriesPointEolted);
            var seriesPointInsecure = new SeriesPoint("Insecure", (int)insecure) { Color = Color.Red };
            series.Points.Add(seriesPointInsecure);
            chartVersionStats.Series.Add(series);
        }

        private Series GetSeriesWithDefaultConfiguration(string name)
        {
            var result = new Series(name, ViewType.Pie);
            // Shows the point's argument and its share of the pie as a whole-number percent;
            // because the slices sum to 100, this matches each point's value.
            result.Label.TextPattern = "{A}: {VP:P0}";
            (result.Label as PieSeriesLabel).Position = PieSeriesLabelPosition.Inside;
            (result.Label as PieSeriesLabel).ResolveOverlappingMode = ResolveOverlappingMode.Default;
            return result;
        }

        /// <summary>
        /// Hides the DirectDownload grid column. Any exception is logged instead of being thrown,
        /// so loading still finishes.
        /// </summary>
        private void ShowHideColumns()
        {
            try
            {
                var gridViewColumn = gridViewHostScanResult.Columns["DirectDownload"];
                // The chained assignment sets both Visible and ShowInCustomizationForm to false,
                // so the user cannot bring the column back from the customization form.
                gridViewColumn.Visible = gridViewColumn.OptionsColumn.ShowInCustomizationForm = false;
            }
            catch (Exception e)
            {
                this.logger.LogException(e);
            }


        }
        #endregion Public Methods

        #region Event Handlers

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Closes the form; the designer labels this button "Close".
            Close();
        }
        #endregion Event Handlers

        /// <summary>
        /// Has no body, so this form saves nothing.
        /// </summary>
        public void SaveViewData()
        {
        }

        /// <summary>
        /// Has no body; the grid is bound in LoadScanResultView instead.
        /// </summary>
        public void SetDataSource()
        {
        }

        #region Event Handler Methods


        private void hyperlinkLabelDownload_Click(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // Opens the link only when the event arguments exist and the link text is non-empty.
            if (!(e == null || string.IsNullOrEmpty(e.Link)))
            {
                ProcessInvoker.OpenWebLink(e.Link);
            }


        }
        /// <summary>
        /// Writes the current check box states into the passed context and returns that same
        /// instance, so the shared requestContextdata field is changed in place.
        /// </summary>
        private HostConfigRequestContext GetHostConfigRequestContext(HostConfigRequestContext requestContext)
        {
            requestContext.SecureValue = checkEditSecure.Checked.ToString().ToLower();
            requestContext.EndOfLifeValue = checkEditEndOfLife.Checked.ToString().ToLower();
            requestContext.InsecureValue = checkEditInsecure.Checked.ToString().ToLower();
            return requestContext;
        }
        private async void checkEditSecure_CheckedChanged(object sender, EventArgs e)
        {
            // Reloads the results using the states of all three boxes, not only this one.
            await this.LoadScanResultView(this.GetHostConfigRequestContext(this.requestContextdata));
        }

        private async void checkEditEndOfLife_CheckedChanged(object sender, EventArgs e)
        {
            await this.LoadScanResultView(this.GetHostConfigRequestContext(this.requestContextdata));
        }

        private async void checkEditInsecure_CheckedChanged(object sender, EventArgs e)
        {
            await this.LoadScanResultView(this.GetHostConfigRequestContext(this.requestContextdata));
        }

        
        /// <summary>
        /// Color cell text based on criticality and state
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridViewHostScanResult_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // The row is cast to HostScanData, and only its CriticalityText and State values are
            // read.
            HostScanData patchInfoData = view.GetRow(e.RowHandle) as HostScanData;
            // Only the CriticalityText and State columns are styled; every other column keeps its
            // default appearance.
            switch (e.Column.FieldName)
            {
                case "CriticalityText":
                    // An empty criticality keeps the default text color.
                    if (string.IsNullOrEmpty(patchInfoData.CriticalityText))
                    {
                        break;
                    }
                    e.Appearance.ForeColor = patchInfoData.CriticalityText.GetColorByCriticalityText();
                    break;

                case "State":
                    // An empty state keeps the default text color.
                    if (string.IsNullOrEmpty(patchInfoData.State))
                    {
                        break;
                    }
                    e.Appearance.ForeColor = patchInfoData.State.GetColorByStateText();
                    break;
            }
        }
        #endregion
    }
}
