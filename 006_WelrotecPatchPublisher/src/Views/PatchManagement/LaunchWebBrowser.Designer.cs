using System;
using Welrotec.PatchPublisher.Properties;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class LaunchWebBrowser
    {
        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.shadowBrowser = new System.Windows.Forms.WebBrowser();
            this.shadowBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.shadowBrowser_DocumentCompleted);
            this.SuspendLayout();
            // 
            // shadowBrowser
            // 
            this.shadowBrowser.Dock = System.Windows.Forms.DockStyle.Top;
            this.shadowBrowser.Location = new System.Drawing.Point(0, 0);
            this.shadowBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.shadowBrowser.Name = "shadowBrowser";
            this.shadowBrowser.Size = new System.Drawing.Size(1000, 900);
            this.shadowBrowser.TabIndex = 0;
            // 
            // LaunchWebBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 900);
            this.Controls.Add(this.shadowBrowser);
            this.Icon = Resources.AppIcon;
            this.Name = "LaunchWebBrowser";
            this.Text = "Single Sign On";
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser shadowBrowser;

        #endregion Fields
    }
}
