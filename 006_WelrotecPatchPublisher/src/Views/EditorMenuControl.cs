/*
 * Drives the editor's side menu. Each menu item carries a view name in its Tag: a click passes
 * that name to the ElementSelectionChanged delegate, and a selection change publishes the item's
 * display text as a SelectedViewChangedEvent. Incoming ViewChangedEvent messages go the other way
 * and select the item whose tag matches the view name. SetViewTags must run before the handlers
 * are wired, since every lookup reads the tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Controls.Core.EventAggregator;
using Welrotec.PatchPublisher.Events;
using DevExpress.XtraBars.Navigation;

namespace Welrotec.PatchPublisher.Views
{
    public sealed partial class EditorMenuControl : XtraUserControl
    {
        private readonly IEventAggregator eventAggregator;    
        /// <summary>
        /// Rebuilt on every read and holds only three items, so SetMenuItemStatus can toggle just
        /// these; a tag such as "DigitalSigningControl" is ignored.
        /// </summary>
        private IEnumerable<AccordionControlElement> MenuItems => new List<AccordionControlElement>() {
            this.aceToolSettings,
            this.aceDistributionSystems,
            this.acePatchManager
        };

        public EditorMenuControl(IEventAggregator eventAggregator)
        {
            this.InitializeComponent();
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            SetViewTags();

            this.eventAggregator = eventAggregator;
            this.eventAggregator.Subscribe<ViewChangedEvent>(this.OnViewChanged);
            this.accordionControl.ExpandAll();
            this.accordionControl.ElementClick += this.AccordionControlOnElementClick;
            this.accordionControl.SelectedElementChanged += this.AccordionControlOnSelectedElementChanged;
            this.accordionControl.SelectedElement = this.aceToolSettings;
        }

        public ElementSelectionChanged ElementSelectionChanged { get; set; }

        private void SetViewTags()
        {
            this.aceToolSettings.Tag = "ToolSettingsControl";
            this.aceDistributionSystems.Tag = "DistributionSystemsControl";
            this.aceServiceConnections.Tag = "ServiceConnectionsControl";
            this.aceDigitalSigning.Tag = "DigitalSigningControl";
            this.acePatchManager.Tag = "SpsPatchViewControl";
            this.aceVendorPatchManager.Tag = "VendorPatchViewControl";
            this.acePatchTemplateManager.Tag = "TemplatePatchViewControl";
            this.aceBringYourOwnPatchManager.Tag = "BringYourOwnPatchViewControl";
            this.acePatchDeploymentStatus.Tag = "PatchDeploymentViewControl";
            this.aceHostPatchManager.Tag = "HostsPatchViewControl";
            this.aceAgentDeployment.Tag = "AgentDeploymentViewControl";
            this.aceCustomScanRules.Tag = "CreateCustomRulesViewControl";
        }

        private void AccordionControlOnElementClick(object sender, ElementClickEventArgs e)
        {
            // Passes the tag, not the text; the value is null when the clicked element has no tag,
            // as with the two group headers.
            this.ElementSelectionChanged?.Invoke(e.Element?.Tag?.ToString());
        }

        private void AccordionControlOnSelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            // Publishes the display text, for example "SVM Connection" for aceToolSettings, rather
            // than the tag.
            this.eventAggregator.Publish(new SelectedViewChangedEvent(e.Element.Text));
        }

        private void OnViewChanged(ViewChangedEvent e)
        {
            // Searches only the children of top-level groups and matches tags case-insensitively;
            // an unknown view name leaves the selection unchanged.
            var viewIsFound = this.accordionControl.Elements.SelectMany(x => x.Elements).FirstOrDefault(x => x.Tag != null && x.Tag.ToString().Equals(e.ViewName, StringComparison.OrdinalIgnoreCase));

            if (viewIsFound != null)
            {
                this.accordionControl.SelectedElement = viewIsFound;
                this.eventAggregator.Publish(new SelectedViewChangedEvent(viewIsFound.Text));
            }
        }

        public void SetMenuItemStatus(string tag, bool status)
        {
            // Unlike the lookup in OnViewChanged, this match is case-sensitive.
            var menuItem = MenuItems.FirstOrDefault(x => x.Tag.Equals(tag));
            if (menuItem != null)
            {
                menuItem.Enabled = status;
            }
        }
    }
}
