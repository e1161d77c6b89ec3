/*
 * Loads the distribution connections for the wizard's distribution-selection step and binds them
 * to the checked combo box and the connection_id editor. LoadDistributionConnections first reuses
 * what is already loaded, either the connections field or the combo box's DataSource, and fetches
 * through uiHelper, reporting progress, only when neither is available. After a fetch it rebuilds
 * connectionDictionary from the full list and binds a narrowed list for PKG and DMG products.
 * _isLoadingData stays set for the whole call and is cleared in a finally block.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Welrotec.PatchPublisher.API;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Controller;
using Welrotec.PatchPublisher.UsageTracker;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Controls.Core;
using Infra = Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Core.Services;
using Autofac;
using System.Runtime.InteropServices;
using Welrotec.PatchPublisher.Plugin.Core;
using DevExpress.XtraBars;
using System.CodeDom;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class VpmPatchWizardForm : XtraForm
    {
        private void label8_Click(object sender, EventArgs e)
        {
        }

        // Section 3 Distribution Selection - Connections Loader
        private async void LoadDistributionConnections()
        {
            Logging.Logging.Logger.Info($"LoadDistributionConnections - START - Items.Count={checkedComboBoxConnections.Properties.Items.Count}, this.connections={this.connections?.Count.ToString() ?? "NULL"}");
            // Set before any early return, so the finally block clears it on every exit, including
            // exceptions raised after the await.
            _isLoadingData = true;

            try
            {
                // Check if items are already populated in the ComboBox itself
                if (checkedComboBoxConnections.Properties.Items.Count > 0 && this.connections != null && this.connections.Count > 0)
                {
                    // Nothing is fetched on this path. Only the visibility of the assignment
                    // controls is recomputed.
                    Logging.Logging.Logger.Info("LoadDistributionConnections - Items already loaded, updating visibility");
                    UpdateManageAssignmentVisibility();
                    return;
                }
                else if (checkedComboBoxConnections.Properties.Items.Count > 0)
                {
                    // ComboBox has items but connections field is null - restore from DataSource
                    if (this.connections == null || this.connections.Count == 0)
                    {
                        Logging.Logging.Logger.Info("LoadDistributionConnections - Items exist but connections field is null/empty, restoring from datasource");
                        // The as cast yields null when the DataSource is not a
                        // List<SvmConnection>, which falls through to a reload. For PKG or DMG
                        // products the DataSource is the filtered Intune list, so the field is
                        // restored to that subset rather than to the full list.
                        this.connections = checkedComboBoxConnections.Properties.DataSource as List<SvmConnection>;
                        if (this.connections != null)
                        {
                            Logging.Logging.Logger.Info($"LoadDistributionConnections - Restored {this.connections.Count} connections from datasource");
                            UpdateManageAssignmentVisibility();
                            return;
                        }
                        else
                        {
                            Logging.Logging.Logger.Info("LoadDistributionConnections - Failed to restore connections from datasource, forcing reload");
                        }
                    }
                }

                // Retrieves available distribution connections.
                this.connections = await this.uiHelper.GetSvmDistributionConnections<List<SvmConnection>>(reportMessage: this.progress);

                Logging.Logging.Logger.Info($"LoadDistributionConnections - Retrieved {this.connections?.Count ?? 0} connections from SVM");
                
                // Log each connection for debugging
                if(this.connections != null)
                {
                    foreach (var conn in this.connections)
                    {
                        Logging.Logging.Logger.Info($"Connection loaded: ID={conn.ConnectionId}, Name='{conn.ConnectionName}'");
                    }
                }
                
                // Returning here leaves connectionDictionary and both DataSources as they were
                // before the fetch. Only the Build button changes.
                if (this.connections == null || this.connections.Count <= 0)
                {
                    this.simpleButtonBuild.Enabled = false;
                    return;
                }

                // Clear and repopulate connection dictionary
                this.connectionDictionary.Clear();
                foreach (var conn in this.connections)
                {
                    // Assigning through the indexer means a repeated ConnectionId keeps the last
                    // name, where Add would throw.
                    this.connectionDictionary[conn.ConnectionId] = conn.ConnectionName;
                }

                // For PKG/DMG products: filter connections to only show those with "( Intune )" in the name
                if (this.Product.Type.In("PKG", "DMG"))
                {
                    // Contains is a case-sensitive ordinal match on the exact literal: "Site A (
                    // Intune )" is kept, while "Site A (Intune)" is dropped. The connections field
                    // itself keeps the unfiltered list.
                    var intuneConnections = this.connections
                        .Cast<SvmConnection>()
                        .Where(conn => conn.ConnectionName.Contains("( Intune )"))
                        .ToList();
                    
                    Logging.Logging.Logger.Info($"LoadDistributionConnections - PKG/DMG product, filtering to {intuneConnections.Count} Intune connections");
                    
                    // Same filtered list serves both the checkbox list
                    // and the per-row ComboBox in the Patch Assignment grid.
                    checkedComboBoxConnections.Properties.DataSource = intuneConnections;
                    // Both editors are bound to the same list instance.
                    connection_id.Properties.DataSource = intuneConnections;
                }
                else
                {
                    Logging.Logging.Logger.Info($"LoadDistributionConnections - VPM product, showing all {this.connections.Count} connections");
                    checkedComboBoxConnections.Properties.DataSource = this.connections;
                    // Neither editor gets a copy. Both reference the same list as the connections
                    // field.
                    connection_id.Properties.DataSource = this.connections;
                }
                
                // Check if "Manage Assignment" should be visible based on connections
                UpdateManageAssignmentVisibility();
            }
            finally
            {
                // Runs after the awaited fetch as well, because the finally block belongs to the
                // async method.
                _isLoadingData = false;
            }
        }
    }
}
