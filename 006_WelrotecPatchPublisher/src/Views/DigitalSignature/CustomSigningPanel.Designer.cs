using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace Welrotec.PatchPublisher.Views.DigitalSignature
{
    partial class CustomSigningPanel
    {
        private IContainer components = null;
        private LayoutControl layoutControl1;
        private TextEdit txtExecutablePath;
        private SimpleButton btnBrowseExecutable;
        private MemoEdit txtArguments;
        private LabelControl lblPlaceholderHint;
        private SimpleButton btnTestExecution;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.layoutControl1 = new LayoutControl();
            this.txtExecutablePath = new TextEdit();
            this.btnBrowseExecutable = new SimpleButton();
            this.txtArguments = new MemoEdit();
            this.lblPlaceholderHint = new LabelControl();
            this.btnTestExecution = new SimpleButton();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            
            ((ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)this.txtExecutablePath.Properties).BeginInit();
            ((ISupportInitialize)this.txtArguments.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem2).BeginInit();
            ((ISupportInitialize)this.layoutControlItem3).BeginInit();
            ((ISupportInitialize)this.layoutControlItem4).BeginInit();
            ((ISupportInitialize)this.layoutControlItem5).BeginInit();
            this.SuspendLayout();

            this.layoutControl1.Controls.Add(this.txtExecutablePath);
            this.layoutControl1.Controls.Add(this.btnBrowseExecutable);
            this.layoutControl1.Controls.Add(this.txtArguments);
            this.layoutControl1.Controls.Add(this.lblPlaceholderHint);
            this.layoutControl1.Controls.Add(this.btnTestExecution);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Margin = new Padding(3, 4, 3, 4);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(499, 0, 812, 500);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new Size(439, 348);
            this.layoutControl1.TabIndex = 0;

            this.txtExecutablePath.Location = new Point(96, 14);
            this.txtExecutablePath.Margin = new Padding(3, 4, 3, 4);
            this.txtExecutablePath.Name = "txtExecutablePath";
            this.txtExecutablePath.Size = new Size(298, 22);
            this.txtExecutablePath.StyleController = this.layoutControl1;
            this.txtExecutablePath.TabIndex = 0;

            this.btnBrowseExecutable.Location = new Point(398, 14);
            this.btnBrowseExecutable.Margin = new Padding(3, 4, 3, 4);
            this.btnBrowseExecutable.Name = "btnBrowseExecutable";
            this.btnBrowseExecutable.Size = new Size(27, 21);
            this.btnBrowseExecutable.StyleController = this.layoutControl1;
            this.btnBrowseExecutable.TabIndex = 1;
            this.btnBrowseExecutable.Text = "...";
            this.btnBrowseExecutable.Click += new System.EventHandler(this.btnBrowseExecutable_Click);

            this.txtArguments.Location = new Point(96, 40);
            this.txtArguments.Margin = new Padding(3, 4, 3, 4);
            this.txtArguments.Name = "txtArguments";
            this.txtArguments.Size = new Size(329, 240);
            this.txtArguments.StyleController = this.layoutControl1;
            this.txtArguments.TabIndex = 2;

            this.lblPlaceholderHint.Appearance.ForeColor = Color.Gray;
            this.lblPlaceholderHint.Appearance.Options.UseForeColor = true;
            this.lblPlaceholderHint.Location = new Point(14, 284);
            this.lblPlaceholderHint.Margin = new Padding(3, 4, 3, 4);
            this.lblPlaceholderHint.Name = "lblPlaceholderHint";
            this.lblPlaceholderHint.Size = new Size(389, 16);
            this.lblPlaceholderHint.StyleController = this.layoutControl1;
            this.lblPlaceholderHint.TabIndex = 3;
            this.lblPlaceholderHint.Text = "Use {FILE} placeholder in arguments to specify the file to be signed.";

            this.btnTestExecution.Location = new Point(229, 305);
            this.btnTestExecution.Margin = new Padding(3, 4, 3, 4);
            this.btnTestExecution.Name = "btnTestExecution";
            this.btnTestExecution.Size = new Size(196, 27);
            this.btnTestExecution.StyleController = this.layoutControl1;
            this.btnTestExecution.TabIndex = 4;
            this.btnTestExecution.Text = "Test Execution Preview";
            this.btnTestExecution.Click += new System.EventHandler(this.btnTestExecution_Click);

            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new Size(439, 348);
            this.layoutControlGroup1.TextVisible = false;

            this.layoutControlItem1.Control = this.txtExecutablePath;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(384, 26);
            this.layoutControlItem1.Text = "Executable:";
            this.layoutControlItem1.TextSize = new Size(67, 16);

            this.layoutControlItem2.Control = this.btnBrowseExecutable;
            this.layoutControlItem2.Location = new Point(384, 0);
            this.layoutControlItem2.MaxSize = new Size(31, 25);
            this.layoutControlItem2.MinSize = new Size(31, 25);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(31, 26);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextVisible = false;

            this.layoutControlItem3.Control = this.txtArguments;
            this.layoutControlItem3.Location = new Point(0, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(415, 244);
            this.layoutControlItem3.Text = "Arguments:";
            this.layoutControlItem3.TextSize = new Size(67, 16);

            this.layoutControlItem4.Control = this.lblPlaceholderHint;
            this.layoutControlItem4.Location = new Point(0, 270);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(415, 20);
            this.layoutControlItem4.TextVisible = false;

            this.layoutControlItem5.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem5.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem5.Control = this.btnTestExecution;
            this.layoutControlItem5.Location = new Point(0, 290);
            this.layoutControlItem5.MaxSize = new Size(200, 34);
            this.layoutControlItem5.MinSize = new Size(200, 34);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new Size(415, 34);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextVisible = false;

            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.DoubleBuffered = true;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "CustomSigningPanel";
            this.Size = new Size(439, 348);
            
            ((ISupportInitialize)this.layoutControl1).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)this.txtExecutablePath.Properties).EndInit();
            ((ISupportInitialize)this.txtArguments.Properties).EndInit();
            ((ISupportInitialize)this.layoutControlGroup1).EndInit();
            ((ISupportInitialize)this.layoutControlItem1).EndInit();
            ((ISupportInitialize)this.layoutControlItem2).EndInit();
            ((ISupportInitialize)this.layoutControlItem3).EndInit();
            ((ISupportInitialize)this.layoutControlItem4).EndInit();
            ((ISupportInitialize)this.layoutControlItem5).EndInit();
            this.ResumeLayout(false);
        }
    }
}
