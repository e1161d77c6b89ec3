/*
 * Lists the certificates in the local machine's personal store in a grid, marks the one whose
 * thumbprint matches the connection data, and on a confirmed OK hands the chosen thumbprint back.
 * LoadCertificatesForm must run before OK is clicked, because it stores the callback that
 * buttonOk_Click invokes. OK does nothing until the grid's focused row has changed at least once.
 * Cancel closes the form and changes nothing.
 */
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.WorkspaceOne
{
    public partial class WorkspaceOneCertificatesForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly CertBasedWorkspaceOneConnectionData workspaceOneConnectionData;
        private readonly IMessageBoxService messageBoxService;

        /// <summary>
        /// Set by any change of the grid's focused row; while it is false, OK returns without
        /// closing the form.
        /// </summary>
        private bool isChanged;
        private Action<string> actionDelegate;

        /// <summary>
        /// Set to Yes only when the user confirms a change; otherwise it keeps its default value.
        /// </summary>
        public DialogResult Result;

        public string Thumbprint { get; private set; }

        public WorkspaceOneCertificatesForm(CertBasedWorkspaceOneConnectionData workspaceOneConnectionData, IMessageBoxService messageBoxService)
        {
            InitializeComponent();
            this.workspaceOneConnectionData = workspaceOneConnectionData;
            this.messageBoxService = messageBoxService;
        }

        public void LoadCertificatesForm(Action<string> action)
        {
            IEnumerable<LocalMachineCertificate> orgGroups = GetLoadCertificates();

            if (orgGroups == null)
            {
                return;
            }

            gridControlCertificates.DataSource = orgGroups;
            // Focuses the row that GetLoadCertificates flagged, so the thumbprint already in use
            // is highlighted when the form opens.
            int selectedRowIndex = orgGroups.IndexOf(orgGroups.FirstOrDefault(x => x.Selected == true));
            gridViewCertificates.FocusedRowHandle = selectedRowIndex;
            actionDelegate = action;
        }

        private IEnumerable<LocalMachineCertificate> GetLoadCertificates()
        {
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            var groups = new List<LocalMachineCertificate>();
            // Every row is labelled "Personal", the display name of the My store that is read
            // here.
            const string storeLocation = "Personal";

            foreach (X509Certificate2 cert in store.Certificates)
            {
                groups.Add(new LocalMachineCertificate(cert.Thumbprint, cert.Subject, storeLocation));
            }

            store.Close();

            if (workspaceOneConnectionData != null && groups.Count > 0)
            {
                // string.Equals is ordinal and case-sensitive, so a stored thumbprint in different
                // letter case matches no row and nothing is preselected.
                LocalMachineCertificate selectedCert = groups.FirstOrDefault(x => x.ThumbPrint.Equals(workspaceOneConnectionData.Thumbprint));
                if (selectedCert != null)
                {
                    selectedCert.Selected = true;
                }
            }

            return groups;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (!isChanged)
            {
                return;
            }

            // Uses the first selected row handle; if that row is not a LocalMachineCertificate, OK
            // returns and the form stays open.
            int selectedRow = gridViewCertificates.GetSelectedRows()[0];
            LocalMachineCertificate certificate = gridViewCertificates.GetRow(selectedRow) as LocalMachineCertificate;

            if (certificate == null)
            {
                return;
            }

            // Answering No skips the update and the callback, but the form still closes.
            if (messageBoxService.ShowQuestion("Do you want to make changes to the selected ThumbPrint?", this.Text) == DialogResult.Yes)
            {
                certificate.Selected = true;
                this.Thumbprint = certificate.ThumbPrint;
                this.Result = DialogResult.Yes;
                actionDelegate(certificate.ThumbPrint);
            }
            Close();
        }

        private void gridViewWSOneGroup_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            isChanged = true;
        }
    }
}
