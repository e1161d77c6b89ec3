// Stands in for DevExpress's DevExpress.XtraTab (XtraTabControl/XtraTabPage as TabControl/TabPage) and
// DevExpress.XtraWizard (WizardControl: pages with a header and Back/Next/Finish/Cancel buttons,
// raising the page-changing, validating and click events).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.StubSupport;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { UseVisualStyleBackColor = true; }
        public XtraTabPage(string text) : this() { Text = text; }
        /// <summary>
        /// Setting PageVisible is ignored in this stub, and the getter only reports whether the
        /// page has a parent; in DevExpress, setting it to false hides the page's tab.
        /// </summary>
        public bool PageVisible { get => Parent != null; set { } }
        public bool PageEnabled { get => Enabled; set => Enabled = value; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage previous;
        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
        public int SelectedTabPageIndex { get => SelectedIndex; set => SelectedIndex = value; }
        /// <summary>
        /// ShowTabHeader is only stored in this stub and nothing reads it; in DevExpress, False
        /// hides the row of tab headers.
        /// </summary>
        public DefaultBoolean ShowTabHeader { get; set; }
        /// <summary>
        /// Appearance here is an object that nothing in this stub applies to painting; in
        /// DevExpress, appearance settings change how the control is drawn.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (SelectedPageChanging == null) return;
            var args = new TabPageChangingEventArgs(SelectedTab as XtraTabPage, e.TabPage as XtraTabPage);
            SelectedPageChanging(this, args);
            e.Cancel = args.Cancel;
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var now = SelectedTab as XtraTabPage;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, now));
            previous = now;
        }
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (previous == null) previous = SelectedTab as XtraTabPage; }
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout();
    }
}

namespace DevExpress.XtraWizard
{
    public enum WizardStyle { Wizard97, WizardAero }
    public enum Direction { Forward, Backward }

    /// <summary>A wizard page: a panel with its title and description and which buttons it allows.</summary>
    public class BaseWizardPage : Panel
    {
        bool allowNext = true, allowBack = true, allowCancel = true, allowFinish = true;
        internal WizardControl Wizard => Parent as WizardControl;
        public BaseWizardPage() { Visible = false; }
        public bool AllowNext { get => allowNext; set { allowNext = value; Wizard?.UpdateButtons(); } }
        public bool AllowBack { get => allowBack; set { allowBack = value; Wizard?.UpdateButtons(); } }
        public bool AllowCancel { get => allowCancel; set { allowCancel = value; Wizard?.UpdateButtons(); } }
        public bool AllowFinish { get => allowFinish; set { allowFinish = value; Wizard?.UpdateButtons(); } }
        public override string Text { get => base.Text; set { base.Text = value; Wizard?.Invalidate(); } }
        public event WizardPageValidatingEventHandler PageValidating;
        public event WizardPageCommitEventHandler PageCommit;
        public event WizardPageInitEventHandler PageInit;
        public event EventHandler PageRollback;
        internal bool Validate(Direction d, out string errorText)
        {
            var e = new WizardPageValidatingEventArgs(d);
            PageValidating?.Invoke(this, e);
            errorText = e.ErrorText;
            return e.Valid;
        }
        internal void Commit(Direction d) => PageCommit?.Invoke(this, new WizardPageCommitEventArgs(d));
        internal void Init(Direction d) => PageInit?.Invoke(this, new WizardPageInitEventArgs(d));
        internal void Rollback() => PageRollback?.Invoke(this, EventArgs.Empty);
    }
    public class WizardPage : BaseWizardPage { public string DescriptionText { get; set; } }
    /// <summary>
    /// IntroductionText and ProceedText, like FinishText on CompletionWizardPage, are stored but
    /// never drawn by this stub; DevExpress shows them on the welcome and completion pages.
    /// </summary>
    public class WelcomeWizardPage : BaseWizardPage { public string IntroductionText { get; set; } public string ProceedText { get; set; } }
    public class CompletionWizardPage : BaseWizardPage { public string FinishText { get; set; } public string ProceedText { get; set; } }

    public class WizardPageValidatingEventArgs : EventArgs
    {
        public WizardPageValidatingEventArgs(Direction direction) { Direction = direction; }
        public Direction Direction { get; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
        public string ErrorIconType { get; set; }
    }
    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);
    public class WizardPageCommitEventArgs : EventArgs { public WizardPageCommitEventArgs(Direction d) { Direction = d; } public Direction Direction { get; } }
    public delegate void WizardPageCommitEventHandler(object sender, WizardPageCommitEventArgs e);
    public class WizardPageInitEventArgs : EventArgs { public WizardPageInitEventArgs(Direction d) { Direction = d; } public Direction Direction { get; } }
    public delegate void WizardPageInitEventHandler(object sender, WizardPageInitEventArgs e);

    public class WizardPageChangingEventArgs : EventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage PrevPage { get; }
        /// <summary>The page to go to; a handler may change it.</summary>
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; }
        public bool Cancel { get; set; }
    }
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);
    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; }
        public Direction Direction { get; }
    }
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);
    public class WizardCommandButtonClickEventArgs : EventArgs
    {
        public WizardCommandButtonClickEventArgs(BaseWizardPage page) { Page = page; }
        public BaseWizardPage Page { get; }
        public bool Handled { get; set; }
    }
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    public class WizardPageCollection : NotifyingCollection<BaseWizardPage>
    {
        public void AddRange(BaseWizardPage[] pages) => base.AddRange(pages);
    }

    /// <summary>Shows one page at a time with a header (page title and description) and Back/Next/Finish/Cancel buttons.</summary>
    public class WizardControl : Control, ISupportInitialize
    {
        const int HeaderHeight = 64, ButtonBarHeight = 48;
        readonly Button back = new Button { Text = "< Back", Size = new Size(88, 28) };
        readonly Button next = new Button { Text = "Next >", Size = new Size(88, 28) };
        readonly Button cancel = new Button { Text = "Cancel", Size = new Size(88, 28) };
        BaseWizardPage selected;
        bool moving;
        public WizardControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            foreach (var b in new[] { back, next, cancel }) { b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right; Controls.Add(b); }
            back.Click += (s, e) => GoBack();
            next.Click += (s, e) => { if (IsLastPage) Finish(); else GoNext(); };
            cancel.Click += (s, e) => DoCancel();
            Pages.CollectionChanged += (s, e) =>
            {
                foreach (var p in Pages) if (p.Parent != this) Controls.Add(p);
                if (selected == null || !Pages.Contains(selected)) ShowPage(Pages.FirstOrDefault());
            };
            Dock = DockStyle.Fill;
        }
        public WizardPageCollection Pages { get; } = new WizardPageCollection();
        /// <summary>
        /// WizardStyle is stored, but layout and painting never read it in this stub; in DevExpress
        /// it switches the wizard between the Wizard97 and Aero looks.
        /// </summary>
        public WizardStyle WizardStyle { get; set; }
        public DefaultBoolean AllowAutoScaling { get; set; }
        public bool UseCancelButton { get; set; } = true;
        /// <summary>
        /// UseAcceptButton is never read in this stub; in DevExpress it makes the Enter key click
        /// Next or Finish.
        /// </summary>
        public bool UseAcceptButton { get; set; } = true;
        string nextText = "Next >";
        public string NextText { get => nextText; set { nextText = value; UpdateButtons(); } }
        public string PreviousText { get => back.Text; set => back.Text = value; }
        public string CancelText { get => cancel.Text; set => cancel.Text = value; }
        public string FinishText { get; set; } = "&Finish";
        public string Title { get; set; }

        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event WizardCommandButtonClickEventHandler NextClick;
        public event WizardCommandButtonClickEventHandler PrevClick;
        public event CancelEventHandler FinishClick;
        public event CancelEventHandler CancelClick;

        public BaseWizardPage SelectedPage { get => selected; set => MoveTo(value, Pages.IndexOf(value) >= Pages.IndexOf(selected) ? Direction.Forward : Direction.Backward); }
        public int SelectedPageIndex { get => Pages.IndexOf(selected); set { if (value >= 0 && value < Pages.Count) SelectedPage = Pages[value]; } }
        bool IsLastPage => selected != null && (Pages.IndexOf(selected) == Pages.Count - 1 || selected is CompletionWizardPage);

        /// <summary>Goes to a page: SelectedPageChanging may cancel or redirect; then SelectedPageChanged and the page's PageInit.</summary>
        bool MoveTo(BaseWizardPage page, Direction direction)
        {
            if (page == null || page == selected || moving) return false;
            var args = new WizardPageChangingEventArgs(selected, page, direction);
            SelectedPageChanging?.Invoke(this, args);
            if (args.Cancel || args.Page == null) return false;
            var prev = selected;
            moving = true;
            try { ShowPage(args.Page); } finally { moving = false; }
            SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prev, selected, direction));
            selected.Init(direction);
            return true;
        }
        void ShowPage(BaseWizardPage page)
        {
            if (page != null && page.Parent != this) Controls.Add(page);
            selected = page;
            foreach (var p in Pages) p.Visible = p == page;
            PerformLayout();
            UpdateButtons();
            Invalidate();
        }

        public void GoNext()
        {
            if (selected == null || !selected.AllowNext) return;
            var click = new WizardCommandButtonClickEventArgs(selected);
            NextClick?.Invoke(this, click);
            if (click.Handled) return;
            if (!ValidatePage(Direction.Forward)) return;
            selected.Commit(Direction.Forward);
            int i = Pages.IndexOf(selected);
            if (i + 1 < Pages.Count) MoveTo(Pages[i + 1], Direction.Forward);
        }
        public void GoBack()
        {
            if (selected == null || !selected.AllowBack) return;
            var click = new WizardCommandButtonClickEventArgs(selected);
            PrevClick?.Invoke(this, click);
            if (click.Handled) return;
            if (!ValidatePage(Direction.Backward)) return;
            selected.Rollback();
            int i = Pages.IndexOf(selected);
            if (i > 0) MoveTo(Pages[i - 1], Direction.Backward);
        }
        bool ValidatePage(Direction d)
        {
            if (selected.Validate(d, out var error)) return true;
            if (!string.IsNullOrEmpty(error)) MessageBox.Show(FindForm(), error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
        void Finish()
        {
            if (selected == null || !selected.AllowFinish || !ValidatePage(Direction.Forward)) return;
            selected.Commit(Direction.Forward);
            var e = new CancelEventArgs();
            FinishClick?.Invoke(this, e);
            var form = FindForm();
            if (!e.Cancel && form != null && form.Modal) form.DialogResult = DialogResult.OK;
        }
        /// <summary>CancelClick; on a modal form the form closes (always with UseCancelButton, else unless cancelled).</summary>
        void DoCancel()
        {
            var e = new CancelEventArgs();
            CancelClick?.Invoke(this, e);
            var form = FindForm();
            // In this stub, UseCancelButton makes Cancel close a modal form even after a
            // CancelClick handler set Cancel, and Esc has no effect; in DevExpress,
            // UseCancelButton makes the Esc key click Cancel.
            if (form != null && form.Modal && (UseCancelButton || !e.Cancel)) { selected?.Rollback(); form.DialogResult = DialogResult.Cancel; }
        }

        internal void UpdateButtons()
        {
            back.Enabled = selected != null && selected.AllowBack && Pages.IndexOf(selected) > 0;
            next.Text = IsLastPage ? FinishText : nextText;
            next.Enabled = selected != null && (IsLastPage ? selected.AllowFinish : selected.AllowNext);
            cancel.Enabled = selected == null || selected.AllowCancel;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int w = ClientSize.Width, h = ClientSize.Height;
            int top = selected is WizardPage ? HeaderHeight : 0;
            if (selected != null) selected.Bounds = new Rectangle(0, top, w, Math.Max(0, h - top - ButtonBarHeight));
            int y = h - ButtonBarHeight + (ButtonBarHeight - 28) / 2;
            cancel.Location = new Point(w - 100, y);
            next.Location = new Point(w - 200, y);
            back.Location = new Point(w - 294, y);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int w = ClientSize.Width, h = ClientSize.Height;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, h - ButtonBarHeight, w, h - ButtonBarHeight);
            if (selected is WizardPage wp)
            {
                using (var bold = new Font(Font.FontFamily, Font.Size + 3, FontStyle.Bold))
                    TextRenderer.DrawText(e.Graphics, wp.Text, bold, new Rectangle(12, 8, w - 24, 24), ForeColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText(e.Graphics, wp.DescriptionText ?? "", Font, new Rectangle(24, 34, w - 36, HeaderHeight - 36), ForeColor, TextFormatFlags.Left | TextFormatFlags.WordBreak);
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, HeaderHeight - 1, w, HeaderHeight - 1);
            }
        }
        public void BeginInit() => SuspendLayout();
        public void EndInit() { ResumeLayout(true); if (selected == null) ShowPage(Pages.FirstOrDefault()); }
    }
}
