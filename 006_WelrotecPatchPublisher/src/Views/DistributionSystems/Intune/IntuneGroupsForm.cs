/*
 * Lets the user pick Intune assignment groups from a paged, searchable grid and hands the picked
 * groups back through a callback. SearchGroups fetches the first page and prefetches one more,
 * storing each in groupCache under a page index. Next and Previous move currentPageNo through that
 * cache, and Next fetches a further page once it reaches the last cached one. Each page is shown
 * through LoadAssignmentGroupForm, which copies check states from localAssignmentGroups so choices
 * survive page changes. The grid's SelectionChanged handler keeps that list in step with the
 * checkboxes, and OK drops unchecked entries before passing the list to the stored delegate.
 */
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.Intune
{
    /// <summary>
    /// Intune view group form
    /// </summary>
    public partial class IntuneGroupsForm : XtraForm
    {
        #region Variables

        private readonly Core.Model.Intune.IntuneDistributionSystem setting;
        /// <summary>
        /// Receives the chosen groups on OK; only LoadAssignmentGroupForm sets it, and SearchGroups
        /// passes back whatever value it already holds.
        /// </summary>
        private Action<List<Core.Model.Intune.IntuneGroup>> actionDelegate;
        private Core.Model.Intune.IntuneDistributionSystem distributionSystemSettings;
        private IEnumerable<ITargetGroup> assignmentGroupsNameIdsList;
        /// <summary>
        /// When non-empty, this page replaces the list LoadAssignmentGroupForm is given, so an
        /// outside call shows the current page instead.
        /// </summary>
        private IEnumerable<ITargetGroup> NewAssignmentGroupsNameIdsList;
        private const string defaultSearchText = "Enter Group Name";
        /// <summary>
        /// Updated on each edit of the search box and trimmed by SearchGroups; later page fetches
        /// read it as it stands at that moment.
        /// </summary>
        private string groupName = null;
        private IDistributionSystem ConnectionDetails;
        private readonly IPatchPublisherSettings patchPublisherSettings;
        private readonly IDistributionService distributionService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IMessageBoxService messageBoxService;
        public ActionType ActionTitle;
        public readonly int connectionId;

        /// <summary>
        /// User control for intune actions
        /// </summary>
        public IntuneActionsUserControl IntuneActionsUserControl;

        /// <summary>
        /// Maps a page index to that page's groups; index 0 is the first result page of the current
        /// search, and a new search clears the map.
        /// </summary>
        private Dictionary<int, IEnumerable<ITargetGroup>> groupCache = new Dictionary<int, IEnumerable<ITargetGroup>>();

        /// <summary>
        /// Local group copy
        /// </summary>
        private List<Core.Model.Intune.IntuneGroup> localAssignmentGroups = new List<Core.Model.Intune.IntuneGroup>();

        /// <summary>
        /// Index of the page on screen; -1 means no page is loaded.
        /// </summary>
        private int currentPageNo = -1;

        /// <summary>
        /// Highest page index held in groupCache.
        /// </summary>
        private int maxPageNoFetched = -1;

        /// <summary>
        /// Assignmet group properties binding list
        /// </summary>
        public BindingList<IntuneAssignments> AssignmentGroupsBindingList = new BindingList<IntuneAssignments>();

        #endregion Variables

        #region Constructor

        /// <summary>
        ///  Intune view group form 
        /// </summary>
        public IntuneGroupsForm(Core.Model.Intune.IntuneDistributionSystem setting, IDistributionSystem connectionDetails, ActionType actionTitle, int connectionId,
            IMessagePublisher messagePublisher, IMessageBoxService messageBoxService, IPatchPublisherSettings settings, IDistributionService distributionService, List<Core.Model.Intune.IntuneGroup> includedGroups)
        {
            InitializeComponent();
            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.patchPublisherSettings = settings;
            this.distributionService = distributionService;
            ConnectionDetails = connectionDetails;
            ActionTitle = actionTitle;
            this.connectionId = connectionId;
            // The caller's list is kept by reference, so the adds and removes made by the
            // selection and OK handlers change that same list.
            this.localAssignmentGroups = includedGroups;
            this.setting = setting;

            textEditSearchText.KeyDown += TextEditSearchText_KeyDown;
            // Paging stays off until SearchGroups knows whether a further page exists.
            nextButton.Enabled = false;
            prevButton.Enabled = false;
            // SearchGroups is async void, so the constructor returns before the first page
            // arrives.
            this.SearchGroups("");
        }

        private void TextEditSearchText_EditValueChanged(object sender, EventArgs e)
        {
            this.groupName = textEditSearchText.Text;
            textEditSearchText.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
        }

        private void TextEditSearchText_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // With no text, the box shows the placeholder in gray; EditValueChanged turns the text
            // black again once the user types.
            if (String.IsNullOrEmpty(this.groupName))
            {
                e.DisplayText = defaultSearchText;
                textEditSearchText.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            }
        }

        private void TextEditSearchText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                // SearchGroups turns the Search button off during a fetch, so pressing Enter
                // cannot start a second search mid-fetch.
                if (simpleButtonSearch.Enabled)
                {
                    this.simpleButtonSearch_ClickAsync(sender, e);
                }
            }
        }

        #endregion Constructor



        #region Public Methods

        /// <summary>
        /// Load view group form
        /// </summary>
        public void LoadAssignmentGroupForm(IEnumerable<Core.Model.Intune.IntuneGroup> assignmentGroups, Action<List<Core.Model.Intune.IntuneGroup>> actionDelegate)
        {
            // A null list leaves the grid and the stored delegate as they are.
            if (assignmentGroups == null) { return; }
            this.actionDelegate = actionDelegate;

            gridControlIntuneGroup.DataSource = null;

            if(!string.IsNullOrEmpty(groupName))
            {
                textEditSearchText.Text = this.groupName;
            }

            // The current page takes the place of the list passed in; the cast needs its items to
            // be IntuneGroup objects.
            if (NewAssignmentGroupsNameIdsList != null && NewAssignmentGroupsNameIdsList.Count() > 0)
            {
                assignmentGroups = (IEnumerable<Core.Model.Intune.IntuneGroup>)NewAssignmentGroupsNameIdsList;
            }

            // Copies each group's check state from the entry with the same Id in
            // localAssignmentGroups, so a group checked earlier shows as checked again; a null or
            // empty local list leaves the states as fetched.
            foreach (var group in assignmentGroups)
            {
                if(this.localAssignmentGroups == null)
                {
                    break;
                }

                if (this.localAssignmentGroups.Count == 0)
                    continue;
                var matchedGroup = this.localAssignmentGroups.FirstOrDefault(g => g.Id == group.Id);
                if (matchedGroup == null)
                    continue;
                group.Selected = matchedGroup.Selected;
            }
            // The designer ties the checkbox column to each group's Selected field, so these
            // states drive the checks.
            gridControlIntuneGroup.DataSource = assignmentGroups.ToList();

        }

        private void GridViewIntuneGroup_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Walks the whole bound page, not only the changed rows, adding checked groups missing
            // from localAssignmentGroups and removing unchecked ones by Id.
            foreach (var group in (gridViewIntuneGroup.DataSource as IList<Core.Model.Intune.IntuneGroup>))
            {
                var alreadyExists = localAssignmentGroups.Any(g => group.Id == g.Id);
                if (group == null)
                    return;
                if(group.Selected && !alreadyExists)
                {
                    this.localAssignmentGroups.Add(group);
                }
                if(!group.Selected && alreadyExists)
                {
                    // deselect
                    this.localAssignmentGroups.RemoveAll(g => g.Id == group.Id);
                }
            }
        }

        #endregion Public Methods

        #region Events

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Iterates a copy because RemoveAll changes the list; this drops entries whose
            // Selected is false, such as passed-in groups that no page re-checked.
            foreach (var selected in localAssignmentGroups.ToList())
            {
                if (!selected.Selected)
                {
                    localAssignmentGroups.RemoveAll(g => g.Id == selected.Id);
                }
            }
            actionDelegate.Invoke(localAssignmentGroups);
            this.Close();
        }

        private void simpleButtonSearch_ClickAsync(object sender, EventArgs e)
        {
            SearchGroups(this.groupName);
        }

        private async void SearchGroups(string searchText)
        {
            // A new search discards all cached pages and sets both indexes back to -1.
            this.groupCache.Clear();
            this.currentPageNo = -1;
            this.maxPageNoFetched = -1;
            prevButton.Enabled = false;
            // The settings are reread by connection name on each search, and the page fetches
            // reuse them.
            distributionSystemSettings = patchPublisherSettings.GetDistributionSystem<Core.Model.Intune.IntuneDistributionSystem>(ConnectionDetails.ConnectionName);
            this.groupName = searchText.Trim();
            nextButton.Enabled = false;
            simpleButtonSearch.Enabled = false;
            // This fetch passes true and later fetches pass false; none passes a page index, so
            // cache positions come only from this form's counters.
            assignmentGroupsNameIdsList = await IntunePortalService.GetAssignmentGroups(messagePublisher, distributionSystemSettings, patchPublisherSettings, distributionService, this.groupName, true);
            // With no results, only the Search button is turned back on; the grid keeps its old
            // rows, paging stays off and both indexes stay at -1.
            if (assignmentGroupsNameIdsList == null || assignmentGroupsNameIdsList.Count() == 0)
            {
                this.messageBoxService.ShowInfo("No results found", "Warning!");
                simpleButtonSearch.Enabled = true;
                return;
            }

            // Both counters go from -1 to 0, so the first page is cached as page 0.
            this.currentPageNo++;
            this.maxPageNoFetched++;
            this.groupCache.Add(this.currentPageNo, assignmentGroupsNameIdsList);

            NewAssignmentGroupsNameIdsList = null;
            NewAssignmentGroupsNameIdsList = assignmentGroupsNameIdsList;
            LoadAssignmentGroupForm((IEnumerable<Core.Model.Intune.IntuneGroup>)NewAssignmentGroupsNameIdsList, this.actionDelegate);

            // Prefetches the next page so Next can tell whether one exists; Search stays disabled
            // until this call returns.
            var nextGroups = await IntunePortalService.GetAssignmentGroups(messagePublisher, distributionSystemSettings, patchPublisherSettings, distributionService, this.groupName, false);
            nextButton.Enabled = true;
            simpleButtonSearch.Enabled = true;
            if (nextGroups == null || nextGroups.Count() == 0)
            {
                nextButton.Enabled = false;
                return;
            }

            // Example: a search that yields two pages leaves currentPageNo at 0 and
            // maxPageNoFetched at 1, with Next enabled.
            this.maxPageNoFetched++;
            groupCache.Add(this.maxPageNoFetched, nextGroups);
        }

        public async void nextButton_Click(object sender, EventArgs e)
        {
            // Moves forward but not past the last cached page: from 0 with max 1 it goes to 1.
            // When nothing is cached, both are -1 and the result stays -1, which the check below
            // throws on and the catch logs.
            this.currentPageNo = Math.Min(this.currentPageNo + 1, this.maxPageNoFetched);
            prevButton.Enabled = true;

            try
            {
                if (this.currentPageNo > this.maxPageNoFetched || this.currentPageNo < 0)
                {
                    throw new Exception("Trying to access page which is not cached");
                }

                // The page comes from the cache and is not fetched again.
                this.groupCache.TryGetValue(this.currentPageNo, out assignmentGroupsNameIdsList);
                NewAssignmentGroupsNameIdsList = null;
                NewAssignmentGroupsNameIdsList = assignmentGroupsNameIdsList;
                LoadAssignmentGroupForm((IEnumerable<Core.Model.Intune.IntuneGroup>)NewAssignmentGroupsNameIdsList, this.actionDelegate);

                // On reaching the last cached page, it fetches one page ahead; Next is off during
                // the call, so a second click cannot run past the cache.
                if (this.currentPageNo == this.maxPageNoFetched)
                {
                    nextButton.Enabled = false;

                    var nextGroups = await IntunePortalService.GetAssignmentGroups(messagePublisher, distributionSystemSettings, patchPublisherSettings, distributionService, this.groupName, false);
                    nextButton.Enabled = true;
                    if (nextGroups == null || nextGroups.Count() == 0)
                    {
                        nextButton.Enabled = false;
                        return;
                    }

                    // Example: at page 1 with max 1, a found page is cached as page 2 and Next
                    // stays enabled.
                    this.maxPageNoFetched++;
                    groupCache.Add(this.maxPageNoFetched, nextGroups);
                }
            }
            catch (Exception exp)
            {
                // Errors from the lookup or the awaited fetch are logged, not shown to the user.
                Logger.Log.LogException(exp);
            }
        }

        public void prevButton_Click(object sender, EventArgs e)
        {
            // Steps back but not below 0, for example from 2 to 1; Next comes back on because the
            // page after the current one is cached.
            this.currentPageNo = Math.Max(this.currentPageNo - 1, 0);
            nextButton.Enabled = true;
            if (this.currentPageNo == 0)
            {
                prevButton.Enabled = false;
            }
            try
            {
                if (this.currentPageNo < 0 || this.currentPageNo > this.maxPageNoFetched)
                {
                    throw new Exception("Trying to access page which is not cached");
                }
                // Going back only reads from the cache and does not fetch.
                this.groupCache.TryGetValue(this.currentPageNo, out assignmentGroupsNameIdsList);
                NewAssignmentGroupsNameIdsList = null;
                NewAssignmentGroupsNameIdsList = assignmentGroupsNameIdsList;
                LoadAssignmentGroupForm((IEnumerable<Core.Model.Intune.IntuneGroup>)NewAssignmentGroupsNameIdsList, this.actionDelegate);
            }
            catch (Exception exp)
            {
                Logger.Log.LogException(exp);
            }

        }

        #endregion Events
    }
}
