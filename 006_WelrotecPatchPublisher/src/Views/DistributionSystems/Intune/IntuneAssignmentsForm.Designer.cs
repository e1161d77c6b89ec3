namespace Welrotec.PatchPublisher.Views.DistributionSystems.Intune
{
    partial class IntuneAssignmentsForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblSelectConnection;
        private DevExpress.XtraEditors.ComboBoxEdit intuneConnectionList;
        private DevExpress.XtraEditors.SimpleButton btnSaveAssignments;
        private DevExpress.XtraEditors.SimpleButton btnCancelAssignments;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Welrotec.PatchPublisher.Views.PatchManagement.PatchSubscriptionForm));
            this.components = new System.ComponentModel.Container();
            this.lblSelectConnection = new DevExpress.XtraEditors.LabelControl();
            this.intuneConnectionList = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnSaveAssignments = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancelAssignments = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.intuneConnectionList.Properties)).BeginInit();
            // 
            // lblSelectConnection
            // 
            this.lblSelectConnection.Location = new System.Drawing.Point(36, 12);
            this.lblSelectConnection.Name = "lblSelectConnection";
            this.lblSelectConnection.Size = new System.Drawing.Size(113, 16);
            this.lblSelectConnection.TabIndex = 0;
            this.lblSelectConnection.Text = "Connection*: ";
            // 
            // intuneConnectionList
            // 
            this.intuneConnectionList.Location = new System.Drawing.Point(210, 12);
            this.intuneConnectionList.Name = "intuneConnectionList";
            this.intuneConnectionList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.intuneConnectionList.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.intuneConnectionList.Properties.SelectedIndexChanged += new System.EventHandler(this.intuneConnectionList_SelectedIndexChanged);
            this.intuneConnectionList.Size = new System.Drawing.Size(402, 22);
            this.intuneConnectionList.TabIndex = 1;
            // 
            // btnSaveAssignments
            // 
            this.btnSaveAssignments.Location = new System.Drawing.Point(543, 615);
            this.btnSaveAssignments.Name = "btnSaveAssignments";
            this.btnSaveAssignments.Size = new System.Drawing.Size(94, 29);
            this.btnSaveAssignments.TabIndex = 2;
            this.btnSaveAssignments.Text = "Save";
            this.btnSaveAssignments.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSaveAssignments.Click += new System.EventHandler(this.btnSaveAssignments_Click);
            // 
            // btnCancelAssignments
            // 
            this.btnCancelAssignments.Location = new System.Drawing.Point(661, 615);
            this.btnCancelAssignments.Name = "btnCancelAssignments";
            this.btnCancelAssignments.Size = new System.Drawing.Size(94, 29);
            this.btnCancelAssignments.TabIndex = 3;
            this.btnCancelAssignments.Text = "Cancel";
            this.btnCancelAssignments.Click += new System.EventHandler(this.btnCancelAssignments_Click);
            // 
            // IntuneAssignmentsForm
            // 
            this.Controls.Add(this.lblSelectConnection);
            this.Controls.Add(this.intuneConnectionList);
            this.Controls.Add(this.btnSaveAssignments);
            this.Controls.Add(this.btnCancelAssignments);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 660);
            this.Text = "Manage Assignments";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IntuneAssignmentsForm_FormClosing);
            this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("PatchSubscriptionForm.IconOptions.Image")));
            ((System.ComponentModel.ISupportInitialize)(this.intuneConnectionList.Properties)).EndInit();
        }
    }
}
