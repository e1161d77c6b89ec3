// Stands in for DevExpress's layout containers: DevExpress.Utils.Layout (TablePanel as a
// TableLayoutPanel, StackPanel as a FlowLayoutPanel) and DevExpress.XtraLayout (LayoutControl as a
// Panel that keeps its items and shows their captions; item visibility/enabled act on the item's control).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.StubSupport;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.Utils.Layout
{
    public enum TablePanelEntityStyle { Absolute, Relative, AutoSize }
    public enum StackPanelLayoutDirection { LeftToRight, TopDown, RightToLeft, BottomUp }

    public abstract class TablePanelEntity
    {
        TablePanelEntityStyle style; float size; bool visible = true;
        internal Action Changed;
        protected TablePanelEntity(TablePanelEntityStyle style, float size) { this.style = style; this.size = size; }
        public TablePanelEntityStyle Style { get => style; set { style = value; Changed?.Invoke(); } }
        protected float Size { get => size; set { size = value; Changed?.Invoke(); } }
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(); } }
        /// <summary>In a panel whose AutoSize is set, Relative sizes as AutoSize does.</summary>
        internal SizeType SizeTypeIn(TablePanel panel) => style == TablePanelEntityStyle.Absolute ? SizeType.Absolute : style == TablePanelEntityStyle.Relative && !panel.AutoSize ? SizeType.Percent : SizeType.AutoSize;
        internal float EffectiveSize => visible ? size : 0;
    }
    public class TablePanelColumn : TablePanelEntity
    {
        public TablePanelColumn() : base(TablePanelEntityStyle.Relative, 1) { }
        public TablePanelColumn(TablePanelEntityStyle style, float width) : base(style, width) { }
        public float Width { get => Size; set => Size = value; }
    }
    public class TablePanelRow : TablePanelEntity
    {
        public TablePanelRow() : base(TablePanelEntityStyle.Relative, 1) { }
        public TablePanelRow(TablePanelEntityStyle style, float height) : base(style, height) { }
        public float Height { get => Size; set => Size = value; }
    }
    public class TablePanelColumnCollection : NotifyingCollection<TablePanelColumn> { public void AddRange(TablePanelColumn[] items) => base.AddRange(items); }
    public class TablePanelRowCollection : NotifyingCollection<TablePanelRow> { public void AddRange(TablePanelRow[] items) => base.AddRange(items); }

    /// <summary>A TableLayoutPanel whose Columns and Rows are DevExpress column/row definitions.</summary>
    public class TablePanel : TableLayoutPanel, ISupportInitialize
    {
        public TablePanel()
        {
            Columns.CollectionChanged += (s, e) => ApplyColumns();
            Rows.CollectionChanged += (s, e) => ApplyRows();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }
        public TablePanelColumnCollection Columns { get; } = new TablePanelColumnCollection();
        public TablePanelRowCollection Rows { get; } = new TablePanelRowCollection();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DefaultBoolean UseSkinIndents { get; set; }
        public bool ShowGrid { get; set; }
        void ApplyColumns()
        {
            foreach (var c in Columns) c.Changed = ApplyColumns;
            ColumnStyles.Clear();
            foreach (var c in Columns) ColumnStyles.Add(new ColumnStyle(c.Visible ? c.SizeTypeIn(this) : SizeType.Absolute, c.EffectiveSize));
            ColumnCount = Math.Max(1, Columns.Count);
        }
        void ApplyRows()
        {
            foreach (var r in Rows) r.Changed = ApplyRows;
            RowStyles.Clear();
            foreach (var r in Rows) RowStyles.Add(new RowStyle(r.Visible ? r.SizeTypeIn(this) : SizeType.Absolute, r.EffectiveSize));
            // A last Absolute row, with no Relative row to take the space left, stretches over it.
            if (Rows.Count > 0 && Rows[Rows.Count - 1].Visible && Rows[Rows.Count - 1].Style == TablePanelEntityStyle.Absolute && !Rows.Any(r => r.Style == TablePanelEntityStyle.Relative))
                RowStyles[Rows.Count - 1] = new RowStyle(SizeType.Percent, 100);
            RowCount = Math.Max(1, Rows.Count);
        }
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout(true);
        protected override void OnAutoSizeChanged(EventArgs e) { base.OnAutoSizeChanged(e); ApplyColumns(); ApplyRows(); }
        /// <summary>With AutoScroll, cells sized to their content (AutoSize) scroll where they are wider than the panel.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (Visible) FitCells();
            base.OnLayout(levent);
            if (AutoScroll && AutoSize) AutoScrollMinSize = new System.Drawing.Size(GetColumnWidths().Sum(), 0);
        }
        /// <summary>
        /// An Absolute row is no lower than its tallest control needs (a label's text, a radio group's items, a list's
        /// minimum height, with margins); a control neither docked nor stretched widens to what it shows, up to its cell.
        /// </summary>
        void FitCells()
        {
            var widths = GetColumnWidths();
            var heights = Rows.Select(r => r.EffectiveSize).ToArray();
            foreach (Control c in Controls)
            {
                int row = GetRow(c), column = GetColumn(c);
                if (!c.Visible || row < 0 || row >= heights.Length || column < 0 || column >= widths.Length) continue;
                if (c.Dock == DockStyle.None && (c.Anchor & AnchorStyles.Right) == 0 && !c.AutoSize)
                    c.Width = Math.Max(c.Width, Math.Min(c.GetPreferredSize(Size.Empty).Width, widths[column] - c.Margin.Horizontal));
                bool sizesItself = c.AutoSize || c is BaseEdit edit && edit.AutoSizeInLayoutControl;
                if (GetRowSpan(c) == 1)
                    heights[row] = Math.Max(heights[row], c.Margin.Vertical + Math.Max(c.MinimumSize.Height, sizesItself ? c.GetPreferredSize(new Size(c.Width, 0)).Height : 0));
            }
            for (int i = 0; i < heights.Length && i < RowStyles.Count; i++)
                if (RowStyles[i].SizeType == SizeType.Absolute && RowStyles[i].Height != heights[i]) RowStyles[i].Height = heights[i];
        }
    }

    /// <summary>A FlowLayoutPanel that stacks its controls in one line.</summary>
    public class StackPanel : FlowLayoutPanel, ISupportInitialize
    {
        StackPanelLayoutDirection direction;
        public StackPanel() { WrapContents = false; Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public System.Drawing.ContentAlignment ContentImageAlignment { get; set; }
        public StackPanelLayoutDirection LayoutDirection
        {
            get => direction;
            set
            {
                direction = value;
                FlowDirection = value == StackPanelLayoutDirection.TopDown ? FlowDirection.TopDown : value == StackPanelLayoutDirection.BottomUp ? FlowDirection.BottomUp : value == StackPanelLayoutDirection.RightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            }
        }
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout(true);
        /// <summary>A child docked to fill (the wizard's script editor) takes the whole panel.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            foreach (Control c in Controls)
                if (c.Dock == DockStyle.Fill && c.Bounds != DisplayRectangle) c.Bounds = DisplayRectangle;
        }
    }
}

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, SupportVertAlignment, Custom }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }

    /// <summary>An item of a LayoutControl's tree.</summary>
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        LayoutVisibility visibility; bool enabled = true; string text;
        public string Name { get; set; }
        public string Text { get => text; set { text = value; Owner?.Invalidate(); } }
        public bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        /// <summary>
        /// Location, Size, Padding and Spacing are only stored in this stub: it never moves or
        /// sizes an item's control from them, unlike DevExpress's LayoutControl, which arranges
        /// every control from its items' bounds. Location's X is read only to place a caption.
        /// </summary>
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public Utils.Padding Padding { get; set; }
        public Utils.Padding Spacing { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public bool AllowHotTrack { get; set; } = true;
        public double BestFitWeight { get; set; } = 100;
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public LayoutControlGroup Parent { get; internal set; }
        public object Tag { get; set; }
        internal virtual LayoutControl Owner => Parent?.Owner;
        /// <summary>Never hides the item's control; Always shows it.</summary>
        public LayoutVisibility Visibility { get => visibility; set { visibility = value; OnStateChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnStateChanged(); } }
        /// <summary>
        /// Only Never hides an item in this stub, so an OnlyInCustomization item stays shown at
        /// runtime, whereas DevExpress shows such items only in customization mode.
        /// </summary>
        public bool IsHidden => visibility == LayoutVisibility.Never || (Parent?.IsHidden ?? false);
        protected internal virtual void OnStateChanged() => Owner?.Invalidate();
        public void BeginInit() { }
        public void EndInit() => OnStateChanged();
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        Control control;
        public LayoutControlItem() { }
        public LayoutControlItem(LayoutControl layoutControl, Control control) { Control = control; layoutControl?.Root.Items.Add(this); }
        public Control Control { get => control; set { control = value; OnStateChanged(); } }
        public string ControlName => control?.Name;
        public HorzAlignment ContentHorzAlignment { get; set; }
        public VertAlignment ContentVertAlignment { get; set; }
        public int ControlAlignment { get; set; }
        /// <summary>False hides the control but keeps the item's space.</summary>
        public bool ContentVisible { get => contentVisible; set { contentVisible = value; OnStateChanged(); } }
        bool contentVisible = true;
        protected internal override void OnStateChanged()
        {
            if (control != null) { control.Visible = !IsHidden && contentVisible; control.Enabled = Enabled; }
            base.OnStateChanged();
        }
    }

    public class EmptySpaceItem : BaseLayoutItem { public EmptySpaceItem() { TextVisible = false; } }
    public class SimpleSeparator : BaseLayoutItem { }
    public class SplitterItem : BaseLayoutItem { }

    public class LayoutGroupItemCollection : NotifyingCollection<BaseLayoutItem>
    {
        readonly LayoutControlGroup owner;
        internal LayoutGroupItemCollection(LayoutControlGroup owner) { this.owner = owner; }
        public void AddRange(BaseLayoutItem[] items) => base.AddRange(items);
        protected override void InsertItem(int index, BaseLayoutItem item) { item.Parent = owner; base.InsertItem(index, item); item.OnStateChanged(); }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        internal LayoutControl RootOwner;
        public LayoutControlGroup() { Items = new LayoutGroupItemCollection(this); }
        public LayoutGroupItemCollection Items { get; }
        /// <summary>
        /// Only stored: groups draw no frame or caption in this stub, whereas DevExpress draws a
        /// group's border and caption when this is true.
        /// </summary>
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public LayoutControlItem AddItem(string text, Control control) { var i = new LayoutControlItem { Text = text, Control = control }; Items.Add(i); return i; }
        internal override LayoutControl Owner => RootOwner ?? base.Owner;
        /// <summary>This group's items and those of its subgroups.</summary>
        internal IEnumerable<BaseLayoutItem> AllItems() { foreach (var i in Items) { yield return i; if (i is LayoutControlGroup g) foreach (var j in g.AllItems()) yield return j; } }
        protected internal override void OnStateChanged() { foreach (var i in Items) i.OnStateChanged(); base.OnStateChanged(); }
    }

    public class OptionsCustomizationForm { public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; } }

    /// <summary>A Panel holding controls placed by layout items; it draws the captions of the items that show text.</summary>
    public class LayoutControl : Panel, ISupportInitialize, IStyleController
    {
        LayoutControlGroup root;
        public LayoutControl() { Root = new LayoutControlGroup(); Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public LayoutControlGroup Root { get => root; set { root = value; if (value != null) { value.RootOwner = this; value.OnStateChanged(); } } }
        public IList<BaseLayoutItem> Items => root?.AllItems().ToList() ?? new List<BaseLayoutItem>();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public void BeginInit() => SuspendLayout();
        public void EndInit() { root?.OnStateChanged(); ResumeLayout(true); }
        public void BeginUpdate() => SuspendLayout();
        public void EndUpdate() => ResumeLayout(true);
        /// <summary>
        /// Captions go in the gap between the item's X and wherever the control already sits, so a
        /// control at or left of that X gets no caption. TextSize and TextAlignMode are never read
        /// here, unlike DevExpress, where they set the caption's width.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (root == null) return;
            foreach (var item in root.AllItems().OfType<LayoutControlItem>())
            {
                if (!item.TextVisible || string.IsNullOrEmpty(item.Text) || item.IsHidden || item.Control == null) continue;
                var r = new Rectangle(item.Location.X + 2, item.Control.Top, Math.Max(0, item.Control.Left - item.Location.X - 4), item.Control.Height);
                if (r.Width > 0) TextRenderer.DrawText(e.Graphics, item.Text, item.AppearanceItemCaption.Font ?? Font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }
    }
}

