namespace Welrotec.PatchPublisher.Views.DistributionSystems.Intune
{
    partial class IntuneAssignmentsUserControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblSelectConnection;
        private DevExpress.XtraEditors.ComboBoxEdit intuneConnectionList;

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
            this.components = new System.ComponentModel.Container();
            this.lblSelectConnection = new DevExpress.XtraEditors.LabelControl();
            this.intuneConnectionList = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.intuneConnectionList.Properties)).BeginInit();
            // 
            // lblSelectConnection
            // 
            this.lblSelectConnection.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblSelectConnection.Appearance.Options.UseForeColor = true;
            this.lblSelectConnection.Location = new System.Drawing.Point(36, 12);
            this.lblSelectConnection.Name = "lblSelectConnection";
            this.lblSelectConnection.Size = new System.Drawing.Size(113, 16);
            this.lblSelectConnection.TabIndex = 0;
            this.lblSelectConnection.Text = "Intune Connection*: ";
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
            // IntuneAssignmentsUserControl
            // 
            this.Controls.Add(this.lblSelectConnection);
            this.Controls.Add(this.intuneConnectionList);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IntuneAssignmentsUserControl";
            this.Size = new System.Drawing.Size(790, 650);
            ((System.ComponentModel.ISupportInitialize)(this.intuneConnectionList.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
