using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    /// <summary>
    /// Package Summary Control
    /// </summary>
    public partial class PackageSummaryControl : XtraUserControl, IWizardPageControl
    {
        private readonly PatchUIHelper uiHelper;
        private readonly IMessageBoxService messageboxService;
        private readonly IProgress<ProgressData> progress;
        private Action<PublishType, Action<ProgressData>> ActionPublish;

        /// <summary>
        /// Gets or sets SPS package type
        /// </summary>
        public SpsPackageType PackageType { get; set; }

        /// <summary>
        /// Gets or sets the template info
        /// </summary>
        public SpsTemplateInfo TemplateInfo { get; set; }

        /// <summary>
        /// The publish type
        /// </summary>
        public PublishType PublishType;

        /// <summary>
        /// Gets or sets the SVM check login result
        /// </summary>
        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }

        /// <summary>
        /// Initializes the package summary control
        /// </summary>
        /// <param name="packageType"></param>
        /// <param name="uiHelper"></param>
        /// <param name="templateInfo"></param>
        /// <param name="publishType"></param>
        /// <param name="messageboxService"></param>
        /// <param name="progress"></param>
        /// <param name="actionPublish"></param>
        public PackageSummaryControl(SpsPackageType packageType, PatchUIHelper uiHelper, SpsTemplateInfo templateInfo, PublishType publishType, IMessageBoxService messageboxService, IProgress<ProgressData> progress, Action<PublishType, Action<ProgressData>> actionPublish)
        {
            InitializeComponent();

            this.uiHelper = uiHelper;
            this.messageboxService = messageboxService;
            this.progress = progress;

            this.TemplateInfo = templateInfo;
            this.PackageType = packageType;
            this.ActionPublish = actionPublish;
            this.PublishType = publishType;

            //WireEvents
            this.buttonPublish.Click += PublishButton_Click;
        }

        /// <summary>
        /// Loads the package summary page control data
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="product"></param>
        /// <returns></returns>
        public async Task<bool> LoadControlData<T>(T product)
        {
            using (new CursorWait(false, true, null))
            {
                //Set the Progress Bar properties
                progressBarControl.Properties.Minimum = 1;
                // Together with Minimum = 1, this makes the bar a 1..10 scale. Reloading the page
                // also restores the green end color after an earlier error.
                progressBarControl.Properties.Maximum = 10;
                progressBarControl.Properties.PercentView = true;
                progressBarControl.Properties.StartColor = System.Drawing.Color.Green;
                progressBarControl.Properties.EndColor = System.Drawing.Color.Green;

                buttonPublish.Enabled = true;
            }
            return true;
        }

        /// <summary>
        /// Action to be performed while clicking the Add to Publish button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PublishButton_Click(object sender, EventArgs e)
        {
            //Disable Publish buttons when the Request is in progress else it would start multiple requests
            buttonPublish.Enabled = false;
            // The login result is fetched only on the first click and cached for later ones. The
            // button stays disabled after this; only LoadControlData enables it again.
            if (SvmCheckLoginResult == null)
            {
                SvmCheckLoginResult = await this.uiHelper.GetConfigureViewData();

            }
            // Progress from the publish action arrives through ReportProgressMessage, which moves
            // each update onto the UI thread itself.
            this.ActionPublish(this.PublishType, ReportProgressMessage);
        }

        /// <summary>
        /// Validate LayoutControl
        /// </summary>
        public KeyValuePair<bool, string> ValidateControl()
        {
            // The page always reports valid and blocks nothing.
            return new KeyValuePair<bool, string>(true, string.Empty);
        }

        /// <summary>
        /// Fetches publish result and reports to Richedit
        /// </summary>
        /// <param name="messageData"></param>
        public void ReportProgressMessage(ProgressData messageData)
        {
            // Invoke runs the update on the UI thread and blocks the caller until it finishes. It
            // throws if the control has no window handle yet.
            this.Invoke((Action)(() =>
            {
                {
                    // Appending through Text rewrites the whole document on every message.
                    richEditProgressControl.Text += messageData.Message;
                    richEditProgressControl.Text += Environment.NewLine;

                    // The check reads DisplayMessage, while the log shows Message, so a null
                    // DisplayMessage throws here.
                    if (messageData.DisplayMessage.Contains(ToolConstants.HyperlinkTextvalue))
                    {
                        SetHyperlink();
                    }

                    if (messageData.IsError == true)
                    {
                        // Once set, red stays for the rest of the run, because nothing in this
                        // method sets it back.
                        progressBarControl.Properties.EndColor = System.Drawing.Color.Red;
                    }

                    //Update ProgressBar
                    progressBarControl.Properties.Step = messageData.CompletedPercentage;
                    // PerformStep adds Step to the current position, so CompletedPercentage is an
                    // increment on the 1..10 scale, not an absolute percent. For example, two
                    // messages of 3 each move the position from 1 to 7.
                    progressBarControl.PerformStep();
                    progressBarControl.Update();
                }
            }));
        }

        /// <summary>
        /// To hilight the Hyperlink substring, to return the package name
        /// </summary>
        private void SetHyperlink()
        {
            DevExpress.XtraRichEdit.API.Native.Document doc = richEditProgressControl.Document;
            DevExpress.XtraRichEdit.API.Native.DocumentRange[] rangeCollection = doc.FindAll(ToolConstants.HyperlinkTextvalue, DevExpress.XtraRichEdit.API.Native.SearchOptions.CaseSensitive);
            // Only the first match becomes a link, and it always points to the UI log file,
            // whatever the message says.
            if (rangeCollection.Length != 0)
            {
                // Create a hyperlink. 
                doc.Hyperlinks.Create(rangeCollection[0]);

                //Event will be fired on double click of the Hyperlink text in the Richedit control
                richEditProgressControl.HyperlinkClick -= richEditProgressControl_OnHyperlinkClick;
                // Removing the handler before adding it keeps exactly one subscription however
                // often this runs, so one click starts one process.
                richEditProgressControl.HyperlinkClick += richEditProgressControl_OnHyperlinkClick;
                // Sets the URI of the first hyperlink in the active subdocument. 
                doc.Hyperlinks[0].NavigateUri = ToolConstants.DefaultUiLogFile;
            }
        }

        /// <summary>
        /// To navigate to the Log file
        /// </summary>
        private void richEditProgressControl_OnHyperlinkClick(object sender, DevExpress.XtraRichEdit.HyperlinkClickEventArgs e)
        {
            // On .NET Framework this uses the shell, so the log file opens in the program
            // associated with its type.
            System.Diagnostics.Process.Start(e.Hyperlink.NavigateUri);
        }

    }
}
