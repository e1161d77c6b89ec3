/*
 * Shows read-only details for the product row currently selected in the patch view. LoadViewData
 * must run first: it stores the settings, builds the helper that fetches the details, then awaits
 * LoadPatchInformationView, which fills the value labels and rebuilds the download links. Those
 * links are created at runtime and stacked downward from the designer's placeholder link, which is
 * hidden. They are tracked in a list so that a reload removes and disposes them, and every link
 * routes its click to the single handler that passes the link to ProcessInvoker.OpenWebLink. When
 * there is more than one link, the form may grow taller to fit them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Threading.Tasks;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Infra;
using System.Drawing;


namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class
        VpmPatchInformationForm : 
        DevExpress.XtraEditors.XtraForm,
        Welrotec.PatchPublisher.ViewModels.IView
    {
        /// <summary>
        /// Character position where a line break is inserted into a long uninstall-parameter value;
        /// for example, a 100-character value gets Environment.NewLine after character 70, so the
        /// label shows two lines.
        /// </summary>
        private const int UninstallParamValueStringLimit = 70;
        /// <summary>
        /// Display text for the main link, used only when it is the sole download link.
        /// </summary>
        private const string Download = "Download";
        public PatchViewType ViewType => PatchViewType.Vpm;
        private readonly IMessagePublisher messagePublisher;
        private readonly ISvmService svmService;
        private readonly ISvmApiCacheService cacheService;
        private readonly IProgress<ProgressData> progress;
        private readonly IPatchView patchView;
        private IPatchPublisherSettings toolSettings;
        private PatchUIHelper uiHelper;
        /// <summary>
        /// Passed in by the caller and written into every download URL as the cstid query
        /// parameter.
        /// </summary>
        private readonly int cstId;

        /// <summary>
        /// Links created at runtime, kept so that ClearDynamicDownloadLinks can remove, unhook and
        /// dispose them before the next rebuild.
        /// </summary>
        private List<HyperlinkLabelControl> dynamicDownloadLinks = new List<HyperlinkLabelControl>();
        public VpmPatchInformationForm(
            IPatchView patchView,
            ISvmService svmService,
            ISvmApiCacheService cacheService,
            IMessagePublisher messagePublisher,
            IProgress<ProgressData> progress,
            int cstId)
        {
            this.InitializeComponent();
            this.patchView = patchView;
            this.messagePublisher = messagePublisher;
            this.svmService = svmService;
            this.cacheService = cacheService;
            this.cstId = cstId;
            this.progress = progress;
        }

        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            // The using block spans the await, so the wait cursor stays until loading finishes;
            // uiHelper must be built before the load, because the load dereferences it.
            using (CursorWait cursorWait = new CursorWait(false, true, null))
            {
                this.toolSettings = settings;
                this.uiHelper = new PatchUIHelper(this.toolSettings, this.svmService, this.cacheService, this.progress); 
                await this.LoadPatchInformationView();
            }
        }

        public async Task LoadPatchInformationView()
        {
            // If no row is selected, or the row is not a ProductVpm, the method returns and the
            // labels stay empty.
            var rowProductVendor = this.patchView.RowSelected as ProductVpm;
            if (rowProductVendor == null)
            {
                return;
            }
            // Null details also leave the form unfilled, including the download links.
            ProductVpmDetails result = await this.uiHelper.GetVendorPatchDetails<ProductVpmDetails>(rowProductVendor.VpmId);
            if (result == null)
            {
                return;
            }

            // Each value is written to both Text and ToolTip, so a value cut off by the layout can
            // still be read on hover.
            this.Text = result.ProductName;
            this.textProductName.Text = this.textProductName.ToolTip = result.ProductName;
            this.textVendor.Text = this.textVendor.ToolTip = result.VendorName;
            this.textPatchedVersion.Text = this.textPatchedVersion.ToolTip = result.PatchedVersion;
            this.textDigitallySigned.Text = this.textDigitallySigned.ToolTip = result.SignedStatus;
            this.textArchitecture.Text = this.textArchitecture.ToolTip = result.ArchitectureDisplay;
            this.textExtractedFilename.Text = this.textExtractedFilename.ToolTip = result.FileNameExtractedText;
            // Parameter strings are HTML-decoded before display, so for example "&amp;" shows as
            // "&".
            this.textSilentParam.Text = this.textSilentParam.ToolTip = WebUtility.HtmlDecode(result.SilentParamsText);
            this.textUninstallParam.Text = this.textUninstallParam.ToolTip = WebUtility.HtmlDecode(result.UninstallParams);
            this.textFileSize.Text = this.textFileSize.ToolTip = result.FileSizeInMB;
            this.textDateModified.Text = this.textDateModified.ToolTip = result.UpdatedOnFormatted;
            this.textDeployReady.Text = this.textDeployReady.ToolTip = result.DeploymentReadyStatus;
            // Type comes from the grid row itself, not from the fetched details.
            this.textType.Text = this.textType.ToolTip = rowProductVendor.DeploymentTypeDisplay;

            this.SetupDownloadLinks(result, rowProductVendor);

            // This runs after the ToolTip assignment, so only the visible text gets the line break
            // and the tooltip keeps the value on one line.
            if (this.textUninstallParam.Text.Length > UninstallParamValueStringLimit)
            {
                this.textUninstallParam.Text = this.textUninstallParam.Text.Insert(UninstallParamValueStringLimit,
                    Environment.NewLine);
            }
        }

        private void SetupDownloadLinks(ProductVpmDetails result, ProductVpm rowProductVendor)
        {
            this.ClearDynamicDownloadLinks();
            this.CreateDownloadLinks(result, rowProductVendor);
        }

        private void CreateDownloadLinks(ProductVpmDetails result, ProductVpm rowProductVendor)
        {
            // The designer link is hidden, but its position anchors the stack: link n is placed at
            // its Y plus n*20, so the main link sits at 431 and the first additional link at 451.
            this.hyperlinkLabelDownload.Visible = false;

            int originalStartY = this.hyperlinkLabelDownload.Location.Y;
            int originalStartX = this.hyperlinkLabelDownload.Location.X;
            const int lineHeight = 20;

            int currentLinkIndex = 0;

            // The main link is created first so that it takes index 0; it shows the file name
            // instead of "Download" when additional packages follow it.
            currentLinkIndex = this.CreateMainDownloadLink(rowProductVendor, this.HasAdditionalPackages(result), 
                originalStartX, originalStartY, currentLinkIndex, lineHeight);

            if (this.HasAdditionalPackages(result))
            {
                currentLinkIndex = this.CreateAdditionalPackageLinks(result, rowProductVendor, 
                    originalStartX, originalStartY, currentLinkIndex, lineHeight);
            }

            // By this point currentLinkIndex equals the total number of links created.
            this.AdjustFormHeightForMultipleLinks(currentLinkIndex);
        }

        private int CreateMainDownloadLink(ProductVpm rowProductVendor, bool hasAdditionalUrl, 
            int startX, int startY, int linkIndex, int lineHeight)
        {
            string downloadUrl = this.BuildDownloadUrl(rowProductVendor.VpmId);
            string patchFileName = rowProductVendor.Filename;

            HyperlinkLabelControl mainLink = this.CreateHyperlinkControl(
                "hyperlinkDownload_main",
                downloadUrl,
                hasAdditionalUrl ? patchFileName : Download,
                $"Download: {patchFileName}",
                startX,
                startY,
                linkIndex,
                lineHeight
            );

            this.AddLinkToForm(mainLink);
            // Returns the next free index for the caller to continue stacking from.
            return linkIndex + 1;
        }

        private int CreateAdditionalPackageLinks(ProductVpmDetails result, ProductVpm rowProductVendor,
            int startX, int startY, int currentLinkIndex, int lineHeight)
        {
            int nextLinkIndex = currentLinkIndex;

            for (int i = 0; i < result.AdditionalPackages.Count; i++)
            {
                AdditionalPackageInfo additionalPackage = result.AdditionalPackages[i];
                string additionalPackageFileName = additionalPackage.FileName;
                string multiPackageId = additionalPackage.MultiPackageId;
                // Passing false appends multi_package_id; with a null or empty id, the URL is the
                // same as the main package's URL.
                string additionalDownloadUrl = this.BuildDownloadUrl(rowProductVendor.VpmId, false, multiPackageId);

                HyperlinkLabelControl additionalLink = this.CreateHyperlinkControl(
                    $"hyperlinkDownload_additional_{i}",
                    additionalDownloadUrl,
                    additionalPackageFileName,
                    $"Download: {additionalPackageFileName}",
                    startX,
                    startY,
                    nextLinkIndex,
                    lineHeight
                );

                this.AddLinkToForm(additionalLink);
                nextLinkIndex++;
            }

            return nextLinkIndex;
        }

        private HyperlinkLabelControl CreateHyperlinkControl(string name, string url, string displayText, string toolTip,
            int startX, int startY, int linkIndex, int lineHeight)
        {
            HyperlinkLabelControl hyperlink = new HyperlinkLabelControl();
            hyperlink.Name = name;
            hyperlink.Location = new Point(startX, startY + (linkIndex * lineHeight));
            hyperlink.Size = new Size(300, 18);
            hyperlink.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The href markup makes the clicked control report the URL as e.Link in
            // hyperlinkLabelDownload_Click.
            hyperlink.Text = $"<href={url}>{displayText}</href>";
            hyperlink.ToolTip = toolTip;
            // Runtime links are left out of the tab order.
            hyperlink.TabStop = false;
            return hyperlink;
        }

        /// <summary>
        /// Builds the query string with vpm_id and cstid; multi_package_id is appended only for a
        /// non-main package that has a non-empty id.
        /// </summary>
        private string BuildDownloadUrl(string vpmId, bool isMainPackage = true, string multiPackageId = null)
        {
            string token = "YOUR_PROXY_TOKEN";
            string baseParameters = $"token={token}&vpm_id={vpmId}&cstid={this.cstId}";
            
            if (!isMainPackage && !string.IsNullOrEmpty(multiPackageId))
            {
                baseParameters += $"&multi_package_id={multiPackageId}";
            }

            return $"https://downloads.patchvendor.example/?action=vpm_download_svm&src=vpm&{baseParameters}";
        }

        private void AddLinkToForm(HyperlinkLabelControl link)
        {
            // Uses the same handler as the designer link; ClearDynamicDownloadLinks detaches it
            // again.
            link.HyperlinkClick += this.hyperlinkLabelDownload_Click;
            this.Controls.Add(link);
            this.dynamicDownloadLinks.Add(link);
            // Keeps the link drawn above any control it overlaps.
            link.BringToFront();
        }

        private bool HasAdditionalPackages(ProductVpmDetails details)
        {
            // Null details or a null package list count as having no additional packages.
            return details?.AdditionalPackages?.Any() == true;
        }

        private void AdjustFormHeightForMultipleLinks(int totalLinks)
        {
            if (totalLinks <= 1)
                return;

            // For 3 links: 40 is added to the current Height, and the result is capped at 600. The
            // new height is applied only if it actually grows the form and stays within the
            // primary screen's working area minus 100.
            int additionalHeight = Math.Max((totalLinks - 1) * 20, 20);
            int newHeight = Math.Min(this.Height + additionalHeight, 600);
            int maxHeight = Screen.PrimaryScreen.WorkingArea.Height - 100;

            if (newHeight > this.Height && newHeight <= maxHeight)
            {
                this.Height = newHeight;
            }
        }

        private void ClearDynamicDownloadLinks()
        {
            foreach (HyperlinkLabelControl link in this.dynamicDownloadLinks)
            {
                // Each link is removed only if it is still on the form, then unhooked and
                // disposed; clearing the list afterwards lets the next rebuild start from an empty
                // list.
                if (this.Controls.Contains(link))
                {
                    this.Controls.Remove(link);
                }
                link.HyperlinkClick -= this.hyperlinkLabelDownload_Click;
                link.Dispose();
            }

            this.dynamicDownloadLinks.Clear();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Required by IView; this form saves nothing, so the method does nothing.
        /// </summary>
        public void SaveViewData()
        {
        }

        public void SetDataSource()
        {
        }

        private void hyperlinkLabelDownload_Click(object sender, HyperlinkClickEventArgs e)
        {
            // Null arguments or an empty link are ignored.
            if (!string.IsNullOrEmpty(e?.Link))
            {
                ProcessInvoker.OpenWebLink(e.Link);
            }
        }
    }
}
