/*
 * Holds part of the patch wizard form: a check that keeps the wizard on the connection details
 * page while no connection is checked, and the form's disposal of its designer components.
 */
using System.ServiceProcess;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.API;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Properties;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class VpmPatchWizardForm : XtraForm
    {
        /// <summary>
        /// Returns true when at least one connection is checked; otherwise it shows an error beside
        /// the combo box and returns false.
        /// </summary>
        private bool ValidateCheckedConnections(WizardPageChangingEventArgs e)
        {
            if (checkedComboBoxConnections.Properties.Items.GetCheckedValues().Count == 0)
            {
                checkedComboBoxConnections.ErrorImageOptions.Alignment = ErrorIconAlignment.MiddleRight;
                checkedComboBoxConnections.ErrorText = "Connections cannot be empty.";
                // Setting e.Page redirects the pending page change back to the connection details
                // page.
                e.Page = wizardPageConnectionDetails;
                return false;
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call, not from the finalizer.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
