// Stands in for DevExpress's DevExpress.XtraBars (bar items, BarManager with its bars and dock
// controls, PopupMenu), DevExpress.XtraBars.Ribbon (RibbonControl, RibbonForm, RibbonStatusBar) and
// DevExpress.XtraBars.Docking (DockManager, DockPanel). Bars and ribbon pages are shown as Windows
// Forms ToolStrips; clicking an item raises its ItemClick and the manager's/ribbon's ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.StubSupport;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarAutoPopupMode { Default, All, OnlyMenu, Menu, None }
    public enum BarItemLinkAlignment { Default, Left, Right }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Shortcut shortcut) { Key = (Keys)shortcut; }
        public Keys Key { get; }
    }

    public class BarItemImageOptions : ImageOptions { }

    /// <summary>A command item; the ToolStrip items that show it follow its caption, image, enabled state and visibility.</summary>
    public class BarItem : Component
    {
        string caption; bool enabled = true; BarItemVisibility visibility; string hint;
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();
        internal event Action<BarItem> Clicked;
        public BarItem() { ImageOptions.Changed = Refresh; }
        public string Caption { get => caption; set { caption = value; Refresh(); } }
        public bool Enabled { get => enabled; set { enabled = value; Refresh(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; Refresh(); } }
        public string Hint { get => hint; set { hint = value; Refresh(); } }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public BarItemPaintStyle PaintStyle { get; set; }
        /// <summary>
        /// ItemShortcut is only stored in this stub. No key handling reads it, so pressing the
        /// shortcut never raises ItemClick, unlike DevExpress, where the shortcut clicks the item.
        /// </summary>
        public BarShortcut ItemShortcut { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarManager Manager { get; set; }
        public event ItemClickEventHandler ItemClick;
        /// <summary>Raises ItemClick as a click on the item would.</summary>
        public void PerformClick() => OnClick(null);
        internal void OnClick(BarItemLink link)
        {
            if (!enabled) return;
            var e = new ItemClickEventArgs(this, link);
            ItemClick?.Invoke(this, e);
            Clicked?.Invoke(this);
            Manager?.RaiseItemClick(e);
        }
        internal void Refresh()
        {
            foreach (var v in Views) UpdateView(v);
        }
        internal virtual void UpdateView(ToolStripItem v)
        {
            v.Text = caption;
            v.Enabled = enabled;
            // Only Never hides a view here, so OnlyInCustomizing items still show at run time.
            // DevExpress shows those items only while the bars are being customized.
            v.Visible = visibility != BarItemVisibility.Never;
            v.ToolTipText = SuperTip?.ToString() ?? hint;
            if (!(v is ToolStripControlHost)) v.Image = PaintStyle == BarItemPaintStyle.Caption ? null : ImageOptions.GetImage();
        }
        /// <summary>A ToolStrip item showing this item.</summary>
        internal virtual ToolStripItem CreateView(BarItemLink link, bool large)
        {
            var b = new ToolStripButton { TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText, DisplayStyle = ToolStripItemDisplayStyle.ImageAndText, ImageScaling = ToolStripItemImageScaling.None };
            if (large) b.AutoSize = true;
            b.Click += (s, e) => OnClick(link);
            return Track(b);
        }
        protected ToolStripItem Track(ToolStripItem v) { Views.Add(v); UpdateView(v); v.Disposed += (s, e) => Views.Remove(v); return v; }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Manager = manager; Caption = caption; }
        /// <summary>
        /// ButtonStyle, DropDownControl and Down are only stored here. A click never toggles Down
        /// for a Check-style button and never opens the drop-down menu, unlike DevExpress, where a
        /// Check button toggles Down on each click and a DropDown button shows its DropDownControl.
        /// </summary>
        public BarButtonStyle ButtonStyle { get; set; }
        public PopupMenu DropDownControl { get; set; }
        public bool Down { get; set; }
        public DefaultBoolean CloseSubMenuOnClickMode { get; set; }
    }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    public class BarStaticItem : BarItem
    {
        internal override ToolStripItem CreateView(BarItemLink link, bool large) => Track(new ToolStripLabel());
    }

    public class BarSubItem : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinkPersistInfoCollection LinksPersistInfo { get; } = new LinkPersistInfoCollection();
        internal override ToolStripItem CreateView(BarItemLink link, bool large)
        {
            var d = new ToolStripDropDownButton { TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText };
            d.DropDownOpening += (s, e) =>
            {
                d.DropDownItems.Clear();
                // BeginGroup is ignored when the drop-down is filled, so no separators appear
                // between groups in a sub-menu, unlike DevExpress, which draws a group line there.
                foreach (var l in ItemLinks.Concat(LinksPersistInfo.Select(p => new BarItemLink(p.Item)))) d.DropDownItems.Add(l.Item.CreateView(l, false));
            };
            d.DropDownItems.Add(new ToolStripMenuItem());
            return Track(d);
        }
    }

    /// <summary>An item holding an editor; a progress-bar editor shows as a ToolStripProgressBar.</summary>
    public class BarEditItem : BarItem
    {
        int width = 100; object editValue;
        public RepositoryItem Edit { get; set; }
        public int Width { get => width; set { width = value; Refresh(); } }
        public int EditWidth { get => Width; set => Width = value; }
        public object EditValue { get => editValue; set { editValue = value; Refresh(); } }
        internal override ToolStripItem CreateView(BarItemLink link, bool large)
        {
            if (Edit is RepositoryItemMarqueeProgressBar) return Track(new ToolStripProgressBar { Style = ProgressBarStyle.Marquee });
            if (Edit is RepositoryItemProgressBar p) return Track(new ToolStripProgressBar { Style = ProgressBarStyle.Continuous, Minimum = p.Minimum, Maximum = p.Maximum });
            // Text typed into this ToolStripTextBox is never copied back to EditValue, unlike
            // DevExpress, where editing in the bar changes the item's EditValue. Only setting
            // EditValue in code updates the box, through Refresh.
            return Track(new ToolStripTextBox());
        }
        internal override void UpdateView(ToolStripItem v)
        {
            v.Visible = Visibility != BarItemVisibility.Never;
            v.Enabled = Enabled;
            v.ToolTipText = Caption;
            if (v is ToolStripProgressBar pb) { pb.Width = width; if (pb.Style != ProgressBarStyle.Marquee && editValue != null) pb.Value = Math.Max(pb.Minimum, Math.Min(pb.Maximum, Convert.ToInt32(editValue))); }
            else if (v is ToolStripTextBox tb) { tb.Width = width; tb.Text = editValue?.ToString(); }
        }
    }

    public class BarItemLink
    {
        public BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public string Caption => Item?.Caption;
    }
    public class BarItemLinkCollection : NotifyingCollection<BarItemLink>
    {
        public BarItemLink Add(BarItem item) { var l = new BarItemLink(item); base.Add(l); return l; }
        public BarItemLink Add(BarItem item, bool beginGroup) { var l = new BarItemLink(item) { BeginGroup = beginGroup }; base.Add(l); return l; }
        public void AddRange(BarItem[] items) { BeginUpdate(); foreach (var i in items) Add(i); EndUpdate(); }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }
    public class LinkPersistInfoCollection : NotifyingCollection<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] items) => base.AddRange(items);
    }

    public class BarItems : NotifyingCollection<BarItem>
    {
        public void AddRange(BarItem[] items) => base.AddRange(items);
        public BarItem FindById(int id) => this.FirstOrDefault(i => i.Id == id);
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public BarAutoPopupMode AutoPopupMode { get; set; }
        public bool UseWholeRow { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool MultiLine { get; set; }
    }

    /// <summary>A toolbar of a BarManager, shown as a ToolStrip in the manager's dock control on its side.</summary>
    public class Bar
    {
        internal ToolStrip Strip;
        public Bar() { }
        public Bar(BarManager manager) { Manager = manager; }
        public Bar(BarManager manager, string name) { Manager = manager; BarName = name; }
        public BarManager Manager { get; set; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public Point FloatLocation { get; set; }
        /// <summary>
        /// Before EndInit has built the ToolStrip, Strip is null and a value set here is dropped,
        /// so the bar still shows. In DevExpress, a Visible value set on a bar is kept.
        /// </summary>
        public bool Visible { get => Strip?.Visible ?? true; set { if (Strip != null) Strip.Visible = value; } }
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public LinkPersistInfoCollection LinksPersistInfo { get; } = new LinkPersistInfoCollection();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        internal IEnumerable<BarItemLink> AllLinks() => LinksPersistInfo.Select(p => new BarItemLink(p.Item) { BeginGroup = p.BeginGroup }).Concat(ItemLinks);
    }
    public class Bars : NotifyingCollection<Bar> { public void AddRange(Bar[] bars) => base.AddRange(bars); }

    /// <summary>The strip along one side of the form where a BarManager's bars are shown.</summary>
    public class BarDockControl : Panel
    {
        public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
        public BarManager Manager { get; set; }
    }
    public class StandaloneBarDockControl : BarDockControl { }
    public class BarDockControls : NotifyingCollection<BarDockControl> { }

    public class OptionsLayout { public bool AllowAddNewItems { get; set; } = true; public bool AllowRemoveOldItems { get; set; } = true; }

    /// <summary>Owns bars and items; on EndInit it shows each bar as a ToolStrip in the dock control on the bar's side.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { }
        public BarManager(IContainer container) { container?.Add(this); }
        public Bars Bars { get; } = new Bars();
        public BarItems Items { get; } = new BarItems();
        public BarDockControls DockControls { get; } = new BarDockControls();
        public Control Form { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        public OptionsLayout OptionsLayout { get; } = new OptionsLayout();
        public object Images { get; set; }
        public event ItemClickEventHandler ItemClick;
        internal void RaiseItemClick(ItemClickEventArgs e) => ItemClick?.Invoke(this, e);
        public void BeginInit() { }
        public void EndInit()
        {
            foreach (var i in Items) i.Manager = this;
            foreach (var bar in Bars)
            {
                var dock = DockControls.FirstOrDefault(d => d.Dock == ToDock(bar.DockStyle));
                // A bar whose dock style has no matching dock control is skipped and never shown.
                // This covers None and Standalone, which map to DockStyle.None. In DevExpress, a
                // bar with DockStyle None floats in its own window.
                if (dock == null) continue;
                bar.Manager = this;
                bar.Strip?.Dispose();
                bar.Strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Text = bar.Text };
                foreach (var link in bar.AllLinks())
                {
                    if (link.BeginGroup && bar.Strip.Items.Count > 0) bar.Strip.Items.Add(new ToolStripSeparator());
                    link.Item.Manager = this;
                    bar.Strip.Items.Add(link.Item.CreateView(link, false));
                }
                dock.Controls.Add(bar.Strip);
            }
        }
        static DockStyle ToDock(BarDockStyle s) => s == BarDockStyle.Top ? DockStyle.Top : s == BarDockStyle.Bottom ? DockStyle.Bottom : s == BarDockStyle.Left ? DockStyle.Left : s == BarDockStyle.Right ? DockStyle.Right : DockStyle.None;
    }

    /// <summary>A context menu of bar items.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container?.Add(this); }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public Ribbon.RibbonControl Ribbon { get; set; }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Every link becomes a plain ToolStripMenuItem whatever its item type, so a BarSubItem's
        /// own links never open as a sub-menu and a BarEditItem shows no editor. DevExpress shows
        /// both in its pop-up menus.
        /// </summary>
        public void ShowPopup(Point screenPoint)
        {
            var strip = new ContextMenuStrip();
            foreach (var l in ItemLinks)
            {
                if (l.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                var b = new ToolStripMenuItem { Tag = l.Item };
                var link = l;
                b.Click += (s, e) => { link.Item.OnClick(link); Ribbon?.RaiseItemClick(new ItemClickEventArgs(link.Item, link)); };
                l.Item.Views.Add(b); l.Item.UpdateView(b);
                strip.Items.Add(b);
            }
            strip.Closed += (s, e) => { foreach (ToolStripItem i in strip.Items) (i.Tag as BarItem)?.Views.Remove(i); };
            strip.Show(screenPoint);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, Office2019, OfficeUniversal, TabletOffice, MacOffice }

    public class RibbonPageGroup
    {
        internal Action Changed;
        string text; bool visible = true;
        public RibbonPageGroup() { ItemLinks.CollectionChanged += (s, e) => Changed?.Invoke(); }
        public RibbonPageGroup(string text) : this() { Text = text; }
        public string Name { get; set; }
        public string Text { get => text; set { text = value; Changed?.Invoke(); } }
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(); } }
        public bool AllowTextClipping { get; set; } = true;
        public bool ShowCaptionButton { get; set; } = true;
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }
    public class RibbonPageGroupCollection : NotifyingCollection<RibbonPageGroup> { public void AddRange(RibbonPageGroup[] groups) => base.AddRange(groups); }

    public class RibbonPage
    {
        internal Action Changed;
        string text; bool visible = true;
        public RibbonPage() { Groups.CollectionChanged += (s, e) => { foreach (var g in Groups) g.Changed = () => Changed?.Invoke(); Changed?.Invoke(); }; }
        public RibbonPage(string text) : this() { Text = text; }
        public string Name { get; set; }
        public string Text { get => text; set { text = value; Changed?.Invoke(); } }
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(); } }
        public object Tag { get; set; }
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
    }
    public class RibbonPageCollection : NotifyingCollection<RibbonPage> { public void AddRange(RibbonPage[] pages) => base.AddRange(pages); }

    /// <summary>The ribbon: a tab per visible page, each a ToolStrip of its groups' items (large buttons).</summary>
    public class RibbonControl : Panel, ISupportInitialize
    {
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        int initializing;
        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 110;
            Controls.Add(tabs);
            Pages.CollectionChanged += (s, e) => { foreach (var p in Pages) p.Changed = Rebuild; Rebuild(); };
            ExpandCollapseItem = new BarButtonItem { Name = "ExpandCollapseItem" };
            SearchEditItem = new BarEditItem { Name = "SearchEditItem", Visibility = BarItemVisibility.Never };
        }
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
        public BarItems Items { get; } = new BarItems();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public BarButtonItem ExpandCollapseItem { get; }
        public BarEditItem SearchEditItem { get; }
        public int MaxItemId { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public bool ShowPageHeadersMode { get; set; }
        public RibbonPage SelectedPage
        {
            get => tabs.SelectedTab?.Tag as RibbonPage;
            set { foreach (TabPage t in tabs.TabPages) if (t.Tag == value) tabs.SelectedTab = t; }
        }
        public event ItemClickEventHandler ItemClick;
        internal void RaiseItemClick(ItemClickEventArgs e) => ItemClick?.Invoke(this, e);

        void Rebuild()
        {
            if (initializing > 0) return;
            var selected = SelectedPage;
            tabs.TabPages.Clear();
            foreach (var page in Pages.Where(p => p.Visible))
            {
                var tp = new TabPage(page.Text ?? "") { Tag = page };
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(32, 32), AutoSize = false };
                foreach (var group in page.Groups.Where(g => g.Visible))
                {
                    if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    if (!string.IsNullOrWhiteSpace(group.Text)) strip.Items.Add(new ToolStripLabel(group.Text) { ForeColor = SystemColors.GrayText });
                    foreach (var link in group.ItemLinks)
                    {
                        var item = link.Item;
                        var l = link;
                        var view = item.CreateView(link, true);
                        if (view is ToolStripButton) view.Click += (s, e) => { if (item.Enabled) RaiseItemClick(new ItemClickEventArgs(item, l)); };
                        strip.Items.Add(view);
                    }
                }
                tp.Controls.Add(strip);
                tabs.TabPages.Add(tp);
            }
            if (selected != null) SelectedPage = selected;
        }
        public void BeginInit() => initializing++;
        public void EndInit() { if (--initializing <= 0) { initializing = 0; Rebuild(); StatusBar?.Rebuild(this); } }
    }

    /// <summary>The status bar under a ribbon form: a StatusStrip of its item links.</summary>
    public class RibbonStatusBar : Panel
    {
        readonly StatusStrip strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };
        RibbonControl ribbon;
        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom; Height = 26;
            Controls.Add(strip);
            ItemLinks.CollectionChanged += (s, e) => Rebuild(ribbon);
        }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public RibbonControl Ribbon { get => ribbon; set { ribbon = value; Rebuild(value); } }
        internal void Rebuild(RibbonControl r)
        {
            strip.Items.Clear();
            foreach (var link in ItemLinks)
            {
                var item = link.Item; var l = link;
                var view = item.CreateView(link, false);
                if (view is ToolStripButton) view.Click += (s, e) => r?.RaiseItemClick(new ItemClickEventArgs(item, l));
                strip.Items.Add(view);
            }
        }
    }

    /// <summary>A form with a ribbon at its top and a status bar at its bottom.</summary>
    public class RibbonForm : XtraEditors.XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public bool AllowFormGlass { get; set; }
    }
}

namespace DevExpress.XtraBars.Docking.Helpers
{
    public enum ResizeDirection { None, Horizontal, Vertical, All }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public class DockPanelOptions
    {
        public bool AllowDockAsTabbedDocument { get; set; } = true;
        public bool AllowDockBottom { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool AllowDockLeft { get; set; } = true;
        public bool AllowDockRight { get; set; } = true;
        public bool AllowDockTop { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
        public Helpers.ResizeDirection ResizeDirection { get; set; } = Helpers.ResizeDirection.All;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; } = true;
    }

    /// <summary>The panel inside a DockPanel that holds its content.</summary>
    public class ControlContainer : Panel { }

    /// <summary>A docked panel with a caption. Hidden hides it; AutoHide shows only its caption strip until Show() is called.</summary>
    public class DockPanel : Panel
    {
        const int CaptionHeight = 22;
        DockVisibility visibility = DockVisibility.Visible;
        DockingStyle dock;
        Size expandedSize;
        public DockPanel() { Padding = new Padding(2, CaptionHeight, 2, 2); }
        public Guid ID { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public Size OriginalSize { get; set; }
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        public ControlContainer ControlContainer => Controls.OfType<ControlContainer>().FirstOrDefault();
        public new DockingStyle Dock
        {
            get => dock;
            set { dock = value; base.Dock = value == DockingStyle.Top ? DockStyle.Top : value == DockingStyle.Bottom ? DockStyle.Bottom : value == DockingStyle.Left ? DockStyle.Left : value == DockingStyle.Right ? DockStyle.Right : value == DockingStyle.Fill ? DockStyle.Fill : DockStyle.None; }
        }
        public DockVisibility Visibility
        {
            get => visibility;
            set
            {
                visibility = value;
                Visible = value != DockVisibility.Hidden;
                if (value == DockVisibility.AutoHide) { if (expandedSize.IsEmpty) expandedSize = Size; Height = CaptionHeight; if (Parent is AutoHideContainer) Parent.Height = CaptionHeight + 4; }
            }
        }
        public new void Show()
        {
            visibility = DockVisibility.Visible;
            Visible = true;
            if (!expandedSize.IsEmpty) { Size = expandedSize; if (Parent is AutoHideContainer) Parent.Height = expandedSize.Height; }
            base.Show();
        }
        public void HideSliding() { if (visibility == DockVisibility.Visible) Visibility = DockVisibility.AutoHide; }
        public void Close() => Visibility = DockVisibility.Hidden;
        public override string Text { get => base.Text; set { base.Text = value; Invalidate(); } }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = new Rectangle(0, 0, Width, CaptionHeight);
            using (var b = new SolidBrush(SystemColors.ControlLight)) e.Graphics.FillRectangle(b, r);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(6, 0, Width - 6, CaptionHeight), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Clicking the caption of an auto-hidden panel slides it open; clicking again closes it.
            base.OnMouseClick(e);
            if (e.Y < CaptionHeight) { if (visibility == DockVisibility.AutoHide) Show(); else if (Parent is AutoHideContainer) Visibility = DockVisibility.AutoHide; }
        }
    }

    public class AutoHideContainer : Panel { }

    public class DockManager : Component, ISupportInitialize
    {
        public DockManager() { }
        public DockManager(IContainer container) { container?.Add(this); }
        public ContainerControl Form { get; set; }
        public List<AutoHideContainer> AutoHideContainers { get; } = new List<AutoHideContainer>();
        public List<DockPanel> HiddenPanels { get; } = new List<DockPanel>();
        public List<string> TopZIndexControls { get; } = new List<string>();
        public void BeginInit() { }
        public void EndInit()
        {
            // Hidden panels are not laid out on the form until shown.
            foreach (var p in HiddenPanels) { if (p.Parent == null && Form != null) Form.Controls.Add(p); p.Visibility = DockVisibility.Hidden; }
        }
    }
}
