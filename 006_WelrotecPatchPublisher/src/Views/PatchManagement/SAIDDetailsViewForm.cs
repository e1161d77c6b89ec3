/*
 * Shows one security advisory in a form. The constructor takes an advisory identifier, and an
 * asynchronous load fetches that advisory's details in the selected language through
 * PatchUIHelper. The load then fills three stacked panels: a summary, the affected software or
 * operating systems, and the detailed texts. Each fill step sets label texts first, then moves
 * labels and panels by measuring what is visible. The three Prepare methods must run in order,
 * because each one places its panel below the panel sized before it. Text sections become
 * DevExpress HTML strings with href tags; link clicks either open http/https addresses or pass
 * advisory references to a patch view control chosen by the form's Tag, and the language flag
 * clicks change the shared language code and rerun the whole load.
 */
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Advisory;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class SAIDDetailsViewForm : XtraForm, IView
    {
        /// <summary>
        /// These services are kept so that an advisory link in the other-references text can build
        /// a matching patch view control with the same dependencies.
        /// </summary>
        private readonly ILog logger;
        private readonly ISvmService svmService;
        private readonly ISvmApiCacheService cacheService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IMessageBoxService messageBoxService;
        /// <summary>
        /// Built in the constructor from messagePublisher.ReportProgress and handed to
        /// PatchUIHelper; Progress&lt;T&gt; posts reports to the synchronization context it was
        /// created on, here the UI thread.
        /// </summary>
        private readonly IProgress<ProgressData> progress;
        private readonly IPatchPublisherToolView patchPublisherToolView;
        /// <summary>
        /// Numeric part of the advisory identifier, parsed once in the constructor and sent with
        /// every load, including reloads triggered by the language flags.
        /// </summary>
        private int ValueSAID;
        /// <summary>
        /// Language codes sent in the details request; the flag click handlers copy one of them
        /// into languageSAID before reloading.
        /// </summary>
        private const int englishLanguageValue = 1;
        private const int danishLanguageValue = 2;
        private const int germanLanguageValue = 5;
        private const string colonConstant = ": ";
        private const string affectedSoftwareKeyText = "Software";
        private const string operatingSystemKeyText = "Operating System";
        private const string affectedOperatingSystem = "Affected Operating Systems";
        private const string impactTypePropertyName = "impact_type_name";
        private const string cveReferencePropertyName = "cve_reference";
        private const string galmevikCVSS4ValueFormat = "Base: {0}, CVSS-BT: {1} {2}";
        private const string galmevikCVSS3ValueFormat = "Base: {0}, Overall: {1} {2}";
        private const string criticalityFormat = " - {0}";
        private const int incrementLocationCoordinateByTwelve = 12;
        /// <summary>
        /// Stride of the key/value label pairs in the summary panel; SetCVEHyperLinks also uses it
        /// as the length of the trailing ", " separator it removes.
        /// </summary>
        private const int eachKeyValueLabelCount = 2;
        /// <summary>
        /// Value labels at indices below this (only index 1) form the first summary row and get no
        /// offset from a previous row.
        /// </summary>
        private const int skipInitialLabelsCount = 3;
        private const string CveRecordUrlFormat = "https://www.cve.org/CVERecord?id={0}";
        /// <summary>
        /// Number of CVE links written on one line before a line break is inserted.
        /// </summary>
        private const int CveMaxLimit = 6;
        private const int decrementByFifty = 50;
        private const int incrementByTen = 10;
        private const int decrementByTwenty = 20;
        private const int incrementByTwenty = 20;
        private const int divideByTen = 10;
        /// <summary>
        /// Created in LoadViewData; LoadConfigureView depends on it, so the form must not reload
        /// before LoadViewData has run.
        /// </summary>
        private PatchUIHelper uiHelper = null;
        private readonly IPatchPublisherSettings toolSettings;
        /// <summary>
        /// Starts as English so the first load requests English text; the flag click handlers
        /// overwrite it.
        /// </summary>
        private int languageSAID = englishLanguageValue;
        private int cveIterationCount = 0;
        /// <summary>
        /// Replaced on every load; if the request returns null, the Prepare steps are skipped and
        /// the labels keep whatever an earlier load set.
        /// </summary>
        private AdvisoryInformation advisoryInformation = new AdvisoryInformation();
        private readonly IPatchView parent;

        public SAIDDetailsViewForm(IPatchView parent,
                                   ISvmService svmService,
                                   ISvmApiCacheService cacheService,
                                   IMessagePublisher messagePublisher,
                                   ILog logger,
                                   IMessageBoxService messageBoxService,
                                   IPatchPublisherToolView patchPublisherToolView,
                                   string formTagName,
                                   string valueSAID,
                                   IPatchPublisherSettings toolSettings)
        {
            // Must run first, because the following lines and all the layout code work on the
            // controls that the designer creates here.
            InitializeComponent();

            //// Disable Scroll bar
            this.xtraScrollableSASummary.VerticalScroll.Visible = false;
            // The summary and affected-software panels are sized to their content later, so their
            // scroll bars are hidden here.
            this.xtraScrollableSASummary.HorizontalScroll.Visible = false;
            this.xtraScrollableSASummary.AutoScroll = false;
            this.xtraScrollableAffectedSoftware.VerticalScroll.Visible = false;
            this.xtraScrollableAffectedSoftware.HorizontalScroll.Visible = false;

            this.parent = parent;
            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.svmService = svmService;
            this.cacheService = cacheService;
            this.logger = logger;
            this.patchPublisherToolView = patchPublisherToolView;
            // The tag ("SPS", "VP" or "BYOP") is compared in the other-references link handler to
            // choose which patch view control opens an advisory link.
            Tag = formTagName;
            // Drops the first two characters and parses the rest, so "SA12345" becomes 12345; a
            // shorter or non-numeric identifier throws here, before the form is built.
            ValueSAID = Int32.Parse(valueSAID.Substring(2));
            this.toolSettings = toolSettings;
            // Progress<T> captures the current synchronization context, so the helper's reports
            // run through messagePublisher on the thread that built the form.
            progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
         
            // LoadViewData is async void, so the constructor returns once the first await starts
            // and the labels are filled later; exceptions inside LoadConfigureView are logged, not
            // rethrown.
            LoadViewData(toolSettings);
        }

        /// <summary>
        /// Builds the helper with the given settings and then performs the first load; the flag
        /// handlers later reuse this helper through LoadConfigureView.
        /// </summary>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            uiHelper = new PatchUIHelper(settings, svmService, cacheService, progress);
            await LoadConfigureView();
        }

        /// <summary>
        /// Fetches the advisory for ValueSAID in languageSAID and rebuilds all three sections; any
        /// exception from the request or the Prepare steps is logged and ends the load at that
        /// step.
        /// </summary>
        public async Task LoadConfigureView()
        {
            // Because the catch covers all three Prepare steps, a failure midway (for example an
            // unparsable creation date) leaves the later sections and panel positions as they
            // were.
            try
            {
                // Getting SA Details
                this.advisoryInformation = await uiHelper.GetSAIDDetailsFromSVM(new SAIDDetailsPatchViewRequestContext(
                                                                                ValueSAID,
                                                                                this.languageSAID));
                // A null result means no advisory was returned; the window title and all labels
                // are left unchanged.
                if (this.advisoryInformation != null)
                {
                    // The advisory title becomes the window caption.
                    this.Text = this.advisoryInformation.details.vuln_title;
                    // Order matters: section 2 is placed below the summary panel sized in section
                    // 1, and section 3 sizes the form from the heights of all three panels.
                    PrepareSADetailsSection1();
                    PrepareSADetailsSection2();
                    PrepareSADetailsSection3();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the user gets no message box and the form stays open
                // with partial or empty content.
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Fills the summary panel's key/value labels, then sizes the panel, moves the
        /// affected-software title and panel below it, and aligns the summary rows, criticality
        /// image and language flags.
        /// </summary>
        private void PrepareSADetailsSection1()
        {
            // GalmevikSA ID
            lblGalmevikAdvisoryIdValue.Text = this.advisoryInformation.details.saId;

            // Creation Data
            lblGalmevikCreationDateValue.Text = Convert.ToDateTime(this.advisoryInformation.details.vuln_create_date).ToString("dd-MMM-yyyy");

            // Criticality Information            
            lblCriticalityValue.Text = string.Format(criticalityFormat, this.advisoryInformation.advisoryCriticalityText);

            // Threat Score
            int threatScoreValue;
            // The threat score is shown only when it parses as a whole number: "7" is shown, while
            // "7.5", "N/A" or an empty string hide both its key and value labels.
            if (int.TryParse(this.advisoryInformation.threatScore, out threatScoreValue))
            {                
                // The original string is displayed, not the parsed number.
                lblThreatScoreValue.Text = this.advisoryInformation.threatScore;
            }
            else
            {
                // Hidden value labels are skipped later by ArrangePanelHorizontally, so no gap is
                // left for this row.
                lblThreatScoreValue.Visible = false;
                lblThreatScoreKey.Visible = false;
            }

            // Impact Information

            lblImpactValue.Text = this.advisoryInformation.advisoryImpact.AppendMultiStringValuesAsText<AdvisoryImpact>(impactTypePropertyName);            
            // Only the key is hidden here; the empty value label is hidden by
            // ArrangePanelHorizontally when it finds no text.
            if (string.IsNullOrEmpty(lblImpactValue.Text))
            {
                lblImpactKey.Visible = false;
            }

            // Where Information
            lblWhereValue.Text = this.advisoryInformation.advisoryWhere.where_type_name;

            // Solution Status
            lblSolutionStatusValue.Text = this.advisoryInformation.advisorySolutionStatusText;

            // Galmevik CVSS4, CVSS3 or CVSS2 Scores and Vectors
            if (this.advisoryInformation.details.cvss4_data != null)
            {
                // Only the newest CVSS version present is shown: CVSS4, else CVSS3, else the older
                // data. Each branch shows its designer-hidden key label and fills the matching
                // value label, and the unused value labels keep empty text so the row layout skips
                // them.
                PlaceCVSSKeyValue(string.Format(
                                  galmevikCVSS4ValueFormat,
                                  this.advisoryInformation.details.cvss4_data?.BaseScore,
                                  this.advisoryInformation.details.cvss4_data?.BaseThreatScore,
                                  this.advisoryInformation.details.vuln_cvss4_vector),
                                  lblGalmevikCVSS4Key,
                                  lblGalmevikCVSS4Value);
            }
            else if (this.advisoryInformation.details.cvss3_data != null)
            {
                // Example: base 9.8, overall 9.1 and vector V give "Base: 9.8, Overall: 9.1 V".
                PlaceCVSSKeyValue(string.Format(
                                  galmevikCVSS3ValueFormat,
                                  this.advisoryInformation.details.cvss3_data?.BaseScore,
                                  this.advisoryInformation.details.cvss3_data?.OverallScore,
                                  this.advisoryInformation.details.vuln_cvss3_vector),
                                  lblGalmevikCVSS3Key,
                                  lblGalmevikCVSS3Value);
            }
            else if (this.advisoryInformation.details.cvss_data != null)
            {
                // The oldest CVSS data reuses the CVSS3 format, so it is also shown as Base and
                // Overall.
                PlaceCVSSKeyValue(string.Format(
                                  galmevikCVSS3ValueFormat,
                                  this.advisoryInformation.details.cvss_data?.BaseScore,
                                  this.advisoryInformation.details.cvss_data?.OverallScore,
                                  this.advisoryInformation.details.vuln_cvss_vector),
                                  lblGalmevikCVSS2Key,
                                  lblGalmevikCVSS2Value);
            }

            
            // Plain-text CVE list, hidden at once; SetCVEHyperLinks replaces it with link markup
            // and shows it again when the advisory has any CVE.
            lblCVEReferenceValue.Text = this.advisoryInformation.cve.AppendMultiStringValuesAsText<Cve>(cveReferencePropertyName);
            // SetCVEHyperLinks has to run before ArrangePanelHorizontally; otherwise this hidden
            // value label would be treated as an absent row.
            lblCVEReferenceValue.Visible = false;

            // Hyper Links to CVE records
            SetCVEHyperLinks();

            // Placement of Panels
            ArrangePanelAlignments(this.xtraScrollableSASummary);
            // After stacking the labels the panel is made 50 pixels shorter, and the next title
            // and panel are placed 10 pixels apart below it.
            xtraScrollableSASummary.Size = new System.Drawing.Size(xtraScrollableSASummary.Width, xtraScrollableSASummary.Height - decrementByFifty);
            // Example: summary panel at Y 26 with height 307 puts the title at Y 343 and, with an
            // 18-pixel title, the affected-software panel at Y 371.
            lblAffectedSoftwareTitle.Location = new Point(xtraScrollableSASummary.Location.X, (xtraScrollableSASummary.Location.Y + xtraScrollableSASummary.Height + incrementByTen));
            xtraScrollableAffectedSoftware.Location = new Point(lblAffectedSoftwareTitle.Location.X, (lblAffectedSoftwareTitle.Location.Y + lblAffectedSoftwareTitle.Height + incrementByTen));

            // Placement of Panels Horizontally
            ArrangePanelHorizontally();

            // Placement of Crisis Images
            PlaceImages();

            // Placement of Language Flags
            PlaceLanguageFlags();
        }

        /// <summary>
        /// Shows the designer-hidden key label for the chosen CVSS version and puts the formatted
        /// scores into its value label.
        /// </summary>
        private void PlaceCVSSKeyValue(string cvssStringValue, LabelControl keyLabel, LabelControl valueLable)
        {
            keyLabel.Show();
            valueLable.Text = cvssStringValue;
        }

        /// <summary>
        /// Fills the affected-software panel with one line per row, switching the headings to
        /// operating systems when only that list is used, then sizes the panel and places the
        /// details title and panel below it.
        /// </summary>
        private void PrepareSADetailsSection2()
        {
            // With neither list present the method returns before any layout, so the details title
            // and panel stay where the designer or an earlier load put them.
            if (this.advisoryInformation.affectedSoftware == null && this.advisoryInformation.affectedOs == null)
            {
                return;
            }

            StringBuilder affectedSoftwareDetails = new StringBuilder();
            string keyLabelText = affectedSoftwareKeyText;

            // Prefers a non-empty software list; otherwise uses the OS list if present, or falls
            // back to the empty software list, which produces no lines.
            List<List<object>> dataResultSet = this.advisoryInformation.affectedSoftware?.Count > 0 ? this.advisoryInformation.affectedSoftware : (this.advisoryInformation.affectedOs ?? this.advisoryInformation.affectedSoftware);
            // Reference comparison: true only when the OS list was actually chosen above.
            if (dataResultSet == this.advisoryInformation.affectedOs)
            {
                keyLabelText = operatingSystemKeyText;
                lblAffectedSoftwareTitle.Text = affectedOperatingSystem;
                // Placeholder text, overwritten below when at least one row was found.
                lblAffectedSoftwareKeyValue.Text = operatingSystemKeyText;
            }
            foreach (var eachRow in dataResultSet)
            {
                // Each row must have at least two items; only the item at index 1 is shown.
                affectedSoftwareDetails.AppendLine(eachRow[1].ToString());
            }

            if (affectedSoftwareDetails.Length > 0)
            {
                // The key text becomes a bold heading with the row lines underneath.
                SetFontStyleForKeyValue(lblAffectedSoftwareKeyValue, keyLabelText, affectedSoftwareDetails.ToString());
            }

            // Placement of Panels
            ArrangePanelAlignments(this.xtraScrollableAffectedSoftware);

            // The details title goes 10 pixels below the resized affected-software panel, and the
            // details panel another 10 pixels below the title.
            lblSADetailsTitle.Location = new Point(xtraScrollableAffectedSoftware.Location.X, (xtraScrollableAffectedSoftware.Location.Y + xtraScrollableAffectedSoftware.Height + incrementByTen));
            xtraScrollableSADetails.Location = new Point(lblSADetailsTitle.Location.X, (lblSADetailsTitle.Location.Y + lblSADetailsTitle.Height + incrementByTen));
        }

        /// <summary>
        /// Fills the detail texts (description, rating reason, solution, extended solution,
        /// credits, change log, original advisory, other references), then stacks them and resizes
        /// the details panel and the form itself.
        /// </summary>
        private void PrepareSADetailsSection3()
        {
            // The description is set without a check, so a missing description throws, and
            // LoadConfigureView logs the error before any layout below runs.
            SetFontStyleForKeyValue(lblSADescriptionKeyValue, this.advisoryInformation.description.description_text_type_name, this.advisoryInformation.description.description_text_text);

            // setting Rating Reason
            if (!string.IsNullOrEmpty(this.advisoryInformation.ratingReason?.rating_reason_text.Trim()))
            {
                // Each optional block is filled only when its section object exists and its text
                // is not blank; skipped labels keep empty text and take no space in the stacking
                // below.
                SetFontStyleForKeyValue(lblSARatingReasonKeyValue, this.advisoryInformation.ratingReason.rating_reason_text_type_name, this.advisoryInformation.ratingReason.rating_reason_text);
            }

            // setting Solution Details
            if (!string.IsNullOrEmpty(this.advisoryInformation.solution?.solution_text.Trim()))
            {
                // Solution and original-advisory texts use a separate bold header label and a
                // value label, because SetHyperTextLinks rewrites the whole value text into link
                // markup.
                SetFontStyleForKeyHeaderText(lblSASolutionKeyHeaderText, this.advisoryInformation.solution.solution_text_type_name);
                lblSASolutionKeyValue.Text = this.advisoryInformation.solution.solution_text;
                SetHyperTextLinks(lblSASolutionKeyValue);
            }
            // Setting extended Solution Details
            if (!string.IsNullOrEmpty(this.advisoryInformation.extendedSolution?.extended_solution_text.Trim()))
            {
                SetFontStyleForKeyValue(lblSAExtendedSolutionKeyValue, this.advisoryInformation.extendedSolution.extended_solution_text_type_name, this.advisoryInformation.extendedSolution.extended_solution_text);
            }

            // setting Credit Details
            if (!string.IsNullOrEmpty(this.advisoryInformation.credits?.credits_text.Trim()))
            {
                SetFontStyleForKeyValue(lblSACreditsKeyValue, this.advisoryInformation.credits.credits_text_type_name, this.advisoryInformation.credits.credits_text);
            }

            // setting Change log Details
            if (!string.IsNullOrEmpty(this.advisoryInformation.changelog?.change_text.Trim()))
            {
                // The change log is stripped of markup and broken into lines that fit the form
                // width before being shown under its bold heading.
                string modifiedChangeLogText = setChangeLogWordWrap(this.advisoryInformation.changelog.change_text);
                SetFontStyleForKeyValue(lblSAChangeLogKeyValue, this.advisoryInformation.changelog.change_text_type_name, System.Environment.NewLine + modifiedChangeLogText.Trim());
            }

            // setting Original Advisory Details
            if (!string.IsNullOrEmpty(this.advisoryInformation.originalAdvisory?.original_advisory_text.Trim()))
            {
                SetFontStyleForKeyHeaderText(lblSAOriginalAdvisoryKeyHeaderText, this.advisoryInformation.originalAdvisory.original_advisory_text_type_name);
                lblSAOriginalAdvisoryKeyValue.Text = this.advisoryInformation.originalAdvisory.original_advisory_text;
                SetHyperTextLinks(lblSAOriginalAdvisoryKeyValue);
            }

            // setting Other References Details
            if (!string.IsNullOrEmpty(this.advisoryInformation.otherReferences?.other_references_text.Trim()))
            {
                SetFontStyleForKeyHeaderText(lblSAOtherReferencesKeyHeaderText, this.advisoryInformation.otherReferences.other_references_text_type_name);
                lblSAOtherReferencesKeyValue.Text = this.advisoryInformation.otherReferences.other_references_text;
                // Unlike the solution text, other references also turn advisory identifiers into
                // links that open inside the tool.
                setOtherReferencesTextLinks();
            }

            // Placement of Panels
            ArraingePanelAdjustments(this.xtraScrollableSADetails);
            // The details panel is sized to its content just above, and scrolling is left to the
            // outer scrollable container.
            this.xtraScrollableSADetails.VerticalScroll.Visible = false;
            this.xtraScrollableSADetails.HorizontalScroll.Visible = false;


            // Desired content height is the sum of the three panel heights, capped at the client
            // height minus 20.
            int totalHeight = xtraScrollableSADetails.Height + xtraScrollableAffectedSoftware.Height + xtraScrollableSASummary.Height;
            int panelWidth = xtraScrollableSADetails.Width;
            int screenHeight = this.ClientSize.Height;
            int screenWidth = this.ClientSize.Width;

            // Example: client 1251x817 and panel heights 600, 124 and 307 give 1031, which is
            // capped to 797.
            if (totalHeight > screenHeight)
            {
                totalHeight = screenHeight - decrementByTwenty;
            }

            // The width is capped the same way: a 1130-pixel panel fits a 1251-pixel client and is
            // kept.
            if (panelWidth > screenWidth)
            {
                panelWidth = screenWidth - decrementByTwenty;
            }

            // The outer container gets 20 extra pixels of height, and its minimum scroll size
            // matches, so its scroll range covers the stacked content.
            this.xtraScrollableControlSAIDDetail.AutoScrollMinSize = new System.Drawing.Size(panelWidth, totalHeight + incrementByTwenty);
            this.xtraScrollableControlSAIDDetail.Size = new System.Drawing.Size(panelWidth, totalHeight + incrementByTwenty);
            // Difference between the outer and client height (title bar and borders), added back
            // so the client area becomes totalHeight tall.
            int oldHeight = this.Height - this.ClientSize.Height;
            this.Height = totalHeight + oldHeight;
            int oldWidth = this.Width - this.ClientSize.Width;
            // Sets both dimensions again; the height equals what the previous statement set, and
            // the width becomes the panel width plus the frame width.
            this.Size = new System.Drawing.Size(panelWidth + oldWidth, totalHeight + oldHeight);
        }

        /// <summary>
        /// Stacks the non-blank labels of the details panel from Y 0 with 10 pixels after each,
        /// without measuring them, and sets the panel height to the summed space plus 20.
        /// </summary>
        private void ArraingePanelAdjustments(XtraScrollableControl xtraScrollableSADetails)
        {
            var allLabelControls = new List<LabelControl>();
            // Uses the order in the Controls collection, which follows the designer's Add calls.
            allLabelControls.AddRange(xtraScrollableSADetails.Controls.OfType<LabelControl>());
            int totalHeight = 0;
            int currentY = 0;
            for (int i = 0; i < allLabelControls.Count; i++)
            {
                LabelControl labelControl;
                labelControl = allLabelControls[i];
                // Blank labels keep their position and add no height, so missing sections leave no
                // gap.
                if (!string.IsNullOrWhiteSpace(labelControl.Text))
                {
                    labelControl.Location = new Point(labelControl.Location.X, currentY);
                    currentY += labelControl.Height + incrementByTen;
                    totalHeight += labelControl.Height + incrementByTen;
                }
            }
            // Example: two labels 40 and 60 high go to Y 0 and 50, and the panel height becomes 50
            // + 70 + 20 = 140.
            xtraScrollableSADetails.Size = new System.Drawing.Size(xtraScrollableSADetails.Width, (totalHeight + incrementByTwenty));
        }

        /// <summary>
        /// Turns the change-log HTML into plain lines and breaks any line longer than the form
        /// width divided by ten into fixed-length chunks, returning one line per piece.
        /// </summary>
        private string setChangeLogWordWrap(string changeLogText)
        {
            // "<br />" becomes a newline and "&quot;" a quote, other tags are removed with a
            // non-greedy tag pattern, and the result is split on any line-ending style.
            var partialResult =
                Regex.Replace(changeLogText.Replace("<br />", Environment.NewLine).Replace("&quot;", "\""), "<.*?>",
                    string.Empty).Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            var appendText = new StringBuilder();

            // Integer division: a client width of 1251 allows 125 characters per line.
            var maxLength = (this.ClientSize.Width / divideByTen); // approximate characters per line based on form width and average character width

            foreach (var item in partialResult)
            {
                // Check if the item is longer than the maximum length
                if (item.Length > maxLength)
                {
                    // Split the item into smaller parts
                    appendText.AppendLine();
                    // Chunk count is the length divided by maxLength, rounded up: 300 characters
                    // with a limit of 125 give pieces of 125, 125 and 50, joined by newlines after
                    // a blank line.
                    var splitResult = string.Join(Environment.NewLine, Enumerable.Range(0, (item.Length + maxLength - 1) / maxLength).Select(i => item.Substring(i * maxLength, Math.Min(maxLength, item.Length - i * maxLength))));
                    appendText.AppendLine(splitResult);
                }
                else
                {
                    // Lines within the limit, including empty ones, are kept as they are.
                    appendText.AppendLine(item);
                }
            }

            // The caller trims this result and puts a newline in front of it.
            return appendText.ToString();
        }

        /// <summary>
        /// Rewrites the other-references text so that advisory identifiers ("SA" plus digits) and
        /// http/https addresses become clickable links, then attaches a click handler that routes
        /// each kind of link.
        /// </summary>
        private void setOtherReferencesTextLinks()
        {
            var replacedText = new StringBuilder();

            string saPattern = @"SA\d+"; // Regex pattern to match "SA" followed by digits
            string urlPattern = @"http[s]?://[^\s]+"; // Regex pattern to match URLs

            try
            {
                // "<br />" is first replaced by Environment.NewLine, which on Windows is "\r\n"
                // and so becomes a space in the next Replace. The text is then split on remaining
                // line breaks and on ": ".
                var textParts = Regex.Replace(
                    lblSAOtherReferencesKeyValue.Text.Replace("<br />", Environment.NewLine)
                        .Replace("\r\n", " ").Replace("&quot;", "\""), "<.*?>",
                    string.Empty).Split(
                    new[] { "\r\n", "\r", "\n", colonConstant },
                    StringSplitOptions.None);

                // For each part only the matches are written out, each as its own link line,
                // identifiers before addresses; parts with no match are copied as they are.
                foreach (var item in textParts)
                {
                    MatchCollection matches = Regex.Matches(item, saPattern);
                    foreach (Match match in matches)
                    {
                        // The identifier serves as both the link target and the visible text; the
                        // click handler reads it back from e.Text.
                        replacedText.AppendLine("<href=\"" + match.Value + "\">" + match.Value + "</href>");
                    }

                    MatchCollection urlMatches = Regex.Matches(item, urlPattern);
                    foreach (Match match in urlMatches)
                    {
                        replacedText.AppendLine("<href=\"" + match.Value + "\">" + match.Value + "</href>");
                    }

                    if (matches.Count == 0 && urlMatches.Count == 0)
                    {
                        replacedText.AppendLine(item);
                    }
                }

                // HTML strings must be enabled for the href tags to become clickable links.
                lblSAOtherReferencesKeyValue.AllowHtmlString = true;
                lblSAOtherReferencesKeyValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                lblSAOtherReferencesKeyValue.Appearance.Options.UseTextOptions = true;
                lblSAOtherReferencesKeyValue.Text = replacedText.ToString();
                // A click whose text contains an advisory identifier is handed to a patch view
                // control picked by the form's Tag; all other clicks go to OpenWebLink.
                lblSAOtherReferencesKeyValue.HyperlinkClick += (s, e) =>
                {
                    if (Regex.Matches(e.Text, saPattern).Count > 0)
                    {
                        // Each control is created for one click and disposed right after; a Tag
                        // other than the three checked values makes advisory links do nothing.
                        if (Tag.Equals("SPS"))
                        {
                            using (var spsView = new SpsPatchViewControl(svmService, cacheService, messagePublisher, messageBoxService, logger, patchPublisherToolView))
                            {
                                spsView.hyperLinkSAID_OpenLink(e.Text);
                            }
                        }
                        else if(Tag.Equals("VP"))
                        {
                            using (var vendorView = new VendorPatchViewControl(messagePublisher, messageBoxService, svmService, cacheService,patchPublisherToolView, logger))
                            {
                                vendorView.hyperLinkSAID_OpenLink(e.Text);
                            }
                        }
                        else if (Tag.Equals("BYOP"))
                        {
                            using (var byopView = new BringYourOwnPatchViewControl(svmService, cacheService, messagePublisher, messageBoxService, logger, patchPublisherToolView))
                            {
                                byopView.hyperLinkSAID_OpenLink(e.Text);
                            }
                        }
                    }
                    else
                    {
                        // This section allows to access any web URL as a hyperlink.
                        OpenWebLink(e.Link?.ToString());
                    }
                };
            }
            catch (Exception ex)
            {
                // On error the label keeps the unconverted text and no click handler is attached.
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Replaces the label's text with lines that alternate plain text and href links for each
        /// absolute http/https address found among its space-separated words, and opens those
        /// addresses when clicked.
        /// </summary>
        private void SetHyperTextLinks(LabelControl inputControl)
        {
            var replacedText = new System.Text.StringBuilder();
            var visibleText = string.Empty;

            try
            {
                // Line breaks become spaces, so the address detection below works on one
                // space-separated string.
                visibleText = inputControl.Text.Replace("<br />", System.Environment.NewLine).Replace("\r\n", " ")
                    .Replace("&quot;", "\"");
                // The tag-free copy supplies the text between links, while links are still found
                // in visibleText.
                var htmlRemoved = Regex.Replace(visibleText, "<.*?>", string.Empty);

                //get all links and split value into a List
                var linkList = ExtractLinks(visibleText);
                // The space-free copy only serves as a count limit for the loop below.
                var compactTextParts = htmlRemoved.Replace(" ", "")
                    .Split(linkList.ToArray(), StringSplitOptions.RemoveEmptyEntries);
                var textParts = htmlRemoved.Split(linkList.ToArray(),
                    StringSplitOptions.RemoveEmptyEntries);

                // Without any address the whole text is kept, tags included, so the label still
                // shows it.
                if (linkList.Count().Equals(0) && !string.IsNullOrEmpty(visibleText))
                {
                    replacedText.AppendLine(visibleText);
                }

                // Builds text part i followed by link i, so "A link1 B link2" becomes the lines
                // "A", link1, "B", link2.
                for (var iCount = 0; iCount < linkList.Count; iCount++)
                {
                    if (iCount < compactTextParts.Length)
                    {
                        replacedText.AppendLine(textParts[iCount] + "" ?? "");
                    }

                    if (iCount < linkList.Count)
                    {
                        replacedText.AppendLine("<href=\"" + linkList[iCount] + "\">" + linkList[iCount] +
                                                "</href>");
                    }
                }

                // set rich text labels
                inputControl.AllowHtmlString = true;
                inputControl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                inputControl.Appearance.Options.UseTextOptions = true;
                inputControl.Text = replacedText.ToString();
                // The handler opens only values that OpenWebLink accepts as http/https addresses.
                inputControl.HyperlinkClick += (s, e) =>
                {
                    // This section allows to access any web URL as a hyperlink.
                    OpenWebLink(e.Link?.ToString());
                };
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Aligns the summary rows: walks the labels as key/value pairs (odd indices are values),
        /// hides pairs whose value is hidden or empty, and puts each kept key and value on the same
        /// new Y position.
        /// </summary>
        private void ArrangePanelHorizontally()
        {
            var allLabelControls = new List<LabelControl>();
            // Pairing depends on the designer adding each key label just before its value label;
            // picture edits and the flag panel are not labels and are left out.
            allLabelControls.AddRange(xtraScrollableSASummary.Controls.OfType<LabelControl>());
            int totalHeight;
            int currentY;
            totalHeight = 0;
            currentY = 0;
            // Index i is the value label and i - 1 its key.
            for (int i = 1; i < allLabelControls.Count; i += eachKeyValueLabelCount)
            {
                if (!allLabelControls[i].Visible ||
                    string.IsNullOrEmpty(allLabelControls[i].Text))
                {
                    allLabelControls[i].Visible = false;
                    continue;
                }

                // The first row goes to Y 12; each later row adds the height of the previous
                // pair's value label (or 12 if that label is empty) plus 12. With 16-pixel values
                // the rows land at 12, 40, 68 and so on.
                currentY += (i < skipInitialLabelsCount
                                ? 0
                                : string.IsNullOrEmpty(allLabelControls[i - eachKeyValueLabelCount].Text)
                                    ? incrementLocationCoordinateByTwelve
                                    : allLabelControls[i - eachKeyValueLabelCount].Height) +
                            incrementLocationCoordinateByTwelve;
                
                RelocateLabelHorizontally(allLabelControls[i - 1], allLabelControls[i], currentY);
                totalHeight += allLabelControls[i].Height;
            }
        }

        /// <summary>
        /// Stacks the panel's non-blank labels 10 pixels apart, first sizing each label to its
        /// measured text, and sets the panel height to the labels' summed heights plus 20.
        /// </summary>
        private void ArrangePanelAlignments(XtraScrollableControl xtraScrollableControl)
        {
            var allLabelControls = new List<LabelControl>();
            allLabelControls.AddRange(xtraScrollableControl.Controls.OfType<LabelControl>());
            int totalHeight = 0;
            int currentY = 0;
            for (int i = 0; i < allLabelControls.Count; i++)
            {
                LabelControl labelControl;
                labelControl = allLabelControls[i];
                if (!string.IsNullOrWhiteSpace(labelControl.Text))
                {
                    // The step uses the height of the label at the previous index, even when that
                    // label was blank and not placed.
                    currentY += (i == 0 ? 0 : allLabelControls[i - 1].Height) + incrementByTen;
                    ResizeLabel(labelControl);
                    RelocateLabel(labelControl, currentY);
                    totalHeight += labelControl.Height;
                }
            }
            // Example: labels 16, 48 and 16 high go to Y 10, 36 and 94, and the panel becomes 100
            // pixels tall.
            xtraScrollableControl.Size = new System.Drawing.Size(xtraScrollableControl.Width, (totalHeight + incrementByTwenty));
        }

        /// <summary>
        /// Produces a bold heading followed by the value on the next line, with "&lt;br /&gt;" or
        /// "&lt;br/&gt;" turned into newlines and "&amp;quot;" into quotes.
        /// </summary>
        private void SetFontStyleForKeyValue(LabelControl inputLable, string boldText, string normalText)
        {
            inputLable.Text = "<b>" + boldText + "</b>" + ReformatHtmlLineBreaks(System.Environment.NewLine + normalText);
        }

        private void SetFontStyleForKeyHeaderText(LabelControl inputLable, string boldText)
        {
            inputLable.Text = "<b>" + boldText + "</b>";
        }

        /// <summary>
        /// Sets the label height from the measured text: the measured width divided by the label
        /// width, rounded up, gives the line count, which multiplies the measured height. A
        /// 900-pixel text in a 400-pixel label counts as 3 lines, so 16 becomes 48.
        /// </summary>
        private void ResizeLabel(LabelControl labelControl)
        {
            using (Graphics g = this.CreateGraphics())
            {
                // Calculate the required height for the LabelControl to display its entire contents
                SizeF labelSize = g.MeasureString(labelControl.Text, labelControl.Font);
                // The Text is measured as stored, so any markup in it counts toward the width.
                int numberOflines = (int)Math.Ceiling(labelSize.Width / labelControl.Width);
                labelControl.Height = (int)Math.Ceiling(labelSize.Height * numberOflines);
            }
        }

        /// <summary>
        /// Only Y changes; key and value keep their designer X positions (34 and 250 or 300).
        /// </summary>
        private void RelocateLabelHorizontally(LabelControl keylabelControl, LabelControl valuelabelControl, int neighbouringControlYCoordinate)
        {
            keylabelControl.Location = new Point(keylabelControl.Location.X, neighbouringControlYCoordinate);
            valuelabelControl.Location = new Point(valuelabelControl.Location.X, neighbouringControlYCoordinate);
        }

        private void RelocateLabel(LabelControl targetLabelControl, int neighbouringControlYCoordinate)
        {
            targetLabelControl.Location = new Point(targetLabelControl.Location.X, neighbouringControlYCoordinate);
        }

        /// <summary>
        /// Turns HTML line breaks and quote entities into plain text; other markup is left alone.
        /// </summary>
        private string ReformatHtmlLineBreaks(string inputValue)
        {
            return inputValue.Replace("<br />", Environment.NewLine).Replace("<br/>", Environment.NewLine).Replace("&quot;", "\"");
        }

        /// <summary>
        /// A word counts as a link only when it alone parses as an absolute http or https URI, so a
        /// word with text stuck to it is not treated as a link.
        /// </summary>
        private List<string> ExtractLinks(string input)
        {
            var links = new List<string>();
            var words = input.Split(' ');
            foreach (var word in words)
            {
                if (IsValidUrl(word))
                {
                    links.Add(word);
                }
            }
            return links;
        }

        /// <summary>
        /// Opens only http/https addresses, through the shell, so the system's default handler
        /// (usually the browser) shows them.
        /// </summary>
        private void OpenWebLink(string link)
        {
            if (IsValidUrl(link))
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = link,
                    UseShellExecute = true
                });
            }
        }

        /// <summary>
        /// Null, relative or non-http(s) values (such as file or mailto) return false.
        /// </summary>
        private bool IsValidUrl(string url)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
            }

            return false;
        }

        /// <summary>
        /// Shows the advisory's CVE identifiers as links to their CVE record pages, six per line,
        /// and shows the CVE key and value labels only when there is at least one identifier.
        /// </summary>
        private void SetCVEHyperLinks()
        {
            int cveIterationCount = 0;
            var stringBuilderObject = new StringBuilder();
            Dictionary<string, string> cveKeyValue = new Dictionary<string, string>();
            try
            {
                if (this.advisoryInformation.cve.Count > 0)
                {
                    lblCVEReferenceKey.Visible = true;
                    foreach (var item in this.advisoryInformation.cve)
                    {
                        // A duplicate identifier makes Dictionary.Add throw; the catch logs it and
                        // the value label stays hidden while the key label is already shown.
                        cveKeyValue.Add(item.cve_reference, string.Format(CveRecordUrlFormat, item.cve_reference));
                    }

                    foreach (var eachRow in cveKeyValue)
                    {
                        stringBuilderObject.Append("<href=\"" + eachRow.Value + "\">" +
                                                   eachRow.Key + "</href>");
                        stringBuilderObject.Append(", ");
                        cveIterationCount = cveIterationCount + 1;
                        // After every sixth link the trailing ", " (two characters) is replaced by
                        // a line break; with 7 CVEs the text holds six links, a break, and the
                        // seventh.
                        if (cveIterationCount == CveMaxLimit)
                        {
                            stringBuilderObject.Remove(stringBuilderObject.Length - eachKeyValueLabelCount,
                                eachKeyValueLabelCount);
                            stringBuilderObject.Append("<br>");
                            cveIterationCount = 0;
                        }
                    }

                    // The text is cleared before the label is shown, so the plain-text list set
                    // earlier never shows up.
                    this.lblCVEReferenceValue.AllowHtmlString = true;
                    this.lblCVEReferenceValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                    this.lblCVEReferenceValue.Appearance.Options.UseTextOptions = true;
                    this.lblCVEReferenceValue.Text = string.Empty;
                    this.lblCVEReferenceValue.Visible = true;
                    // Trimming removes the final ", " that follows the last link.
                    this.lblCVEReferenceValue.Text =
                        stringBuilderObject.ToString().Trim().TrimEnd(',');

                    this.lblCVEReferenceValue.HyperlinkClick += (s, e) =>
                    {
                        OpenWebLink(e.Link?.ToString());
                    };
                }
                else
                {
                    lblCVEReferenceKey.Visible = false;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Shows one of the five criticality images, placed relative to the criticality label: code
        /// "1" shows pictureEditCriticality5 down to "5", which shows pictureEditCriticality1, and
        /// any other code shows no image.
        /// </summary>
        private void PlaceImages()
        {
            switch (this.advisoryInformation.details.vuln_critical_boolean)
            {
                case "1":
                    pictureEditCriticality5.ShowPictureEditBox(lblCriticalityValue);
                    break;
                case "2":
                    pictureEditCriticality4.ShowPictureEditBox(lblCriticalityValue);
                    break;
                case "3":
                    pictureEditCriticality3.ShowPictureEditBox(lblCriticalityValue);
                    break;
                case "4":
                    pictureEditCriticality2.ShowPictureEditBox(lblCriticalityValue);
                    break;
                case "5":
                    pictureEditCriticality1.ShowPictureEditBox(lblCriticalityValue);
                    break;
            }
        }

        /// <summary>
        /// Shows the flag of each language the advisory is available in; flags are never hidden
        /// here, so a flag shown once stays visible after later loads.
        /// </summary>
        private void PlaceLanguageFlags()
        {
            if (this.advisoryInformation.languages.english == true)
            {
                pictureEditEnglishFlag.Visible = true;
            }
            if(this.advisoryInformation.languages.danish == true)
            {
                pictureEditDanishFlag.Visible = true;
            }
            if(this.advisoryInformation.languages.german == true)
            {
                pictureEditGermanFlag.Visible = true;
            }
        }

        /// <summary>
        /// Does nothing; this form only displays data.
        /// </summary>
        public void SaveViewData()
        {
        }

        public void SetDataSource()
        {
        }

        /// <summary>
        /// Click event associated with PictureEdit component for English language flag.
        /// Triggers 'LoadConfigureView' event to laod data in respective English language.
        /// </summary>
        /// <param name="sender">Represents PictureEdit component</param>
        /// <param name="e">Represents an instance of the payload associated with the click event</param>
        private async void pictureEditEnglishFlag_Clicked(object sender, EventArgs e)
        {
            // Only the language changes; the reload requests the same ValueSAID and runs all three
            // sections again on the labels already in place.
            this.languageSAID = englishLanguageValue;
            await LoadConfigureView();
        }

        /// <summary>
        /// Click event associated with PictureEdit component for Danish language flag.
        /// Triggers 'LoadConfigureView' event to laod data in respective Danish language.
        /// </summary>
        /// <param name="sender">Represents PictureEdit component</param>
        /// <param name="e">Represents an instance of the payload associated with the click event</param>
        private async void pictureEditDanishFlag_Clicked(object sender, EventArgs e)
        {
            // Danish uses code 2.
            this.languageSAID = danishLanguageValue;
            await LoadConfigureView();
        }

        /// <summary>
        /// Click event associated with PictureEdit component for German language flag.
        /// Triggers 'LoadConfigureView' event to laod data in respective German language.
        /// </summary>
        /// <param name="sender">Represents PictureEdit component</param>
        /// <param name="e">Represents an instance of the payload associated with the click event</param>
        private async void pictureEditGermanFlag_Clicked(object sender, EventArgs e)
        {
            // German uses code 5, not 3.
            this.languageSAID = germanLanguageValue;
            await LoadConfigureView();
        }
    }
}
