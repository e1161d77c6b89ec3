// Stands in for DevExpress's AccordionControl (DevExpress.XtraBars.Navigation, here a TreeView of its
// elements), TreeList (DevExpress.XtraTreeList, a TreeView built from a key/parent-key data source),
// ChartControl (DevExpress.XtraCharts, draws pie series), RichEditControl (DevExpress.XtraRichEdit, a
// RichTextBox with find and hyperlinks), SidePanel and SplashScreenManager of the same names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.StubSupport;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars.Navigation
{
    public enum ElementStyle { Group, Item }
    public enum HeaderElementType { Text, Image, HeaderControl, ContextButtons }
    public enum AccordionControlViewType { Standard, HamburgerMenu }
    public enum AnimationType { None, Simple, Spline, Inertia, InertiaProgressiveWithBounce }
    public enum ScrollBarMode { Default, Auto, Touch, Hidden }

    public class HeaderElementInfo { public HeaderElementInfo(HeaderElementType type) { Type = type; } public HeaderElementType Type { get; } }
    public class HeaderElementInfoCollection : NotifyingCollection<HeaderElementInfo> { public void AddRange(HeaderElementInfo[] items) => base.AddRange(items); }

    public class AccordionControlElementCollection : NotifyingCollection<AccordionControlElement>
    {
        public void AddRange(AccordionControlElement[] items) => base.AddRange(items);
    }

    /// <summary>An entry of the accordion; a Group holds Elements.</summary>
    public class AccordionControlElement
    {
        internal Action Changed;
        internal TreeNode Node;
        string text; bool enabled = true, visible = true, expanded;
        public AccordionControlElement() { Elements.CollectionChanged += (s, e) => Changed?.Invoke(); }
        public AccordionControlElement(ElementStyle style) : this() { Style = style; }
        public string Name { get; set; }
        public string Text { get => text; set { text = value; if (Node != null) Node.Text = value; } }
        public ElementStyle Style { get; set; }
        public bool Enabled { get => enabled; set { enabled = value; if (Node != null) Node.ForeColor = value ? SystemColors.WindowText : SystemColors.GrayText; } }
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(); } }
        public bool Expanded { get => expanded; set { expanded = value; if (Node != null) { if (value) Node.Expand(); else Node.Collapse(); } } }
        public object Tag { get; set; }
        public string Hint { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public AccordionControlElementCollection Elements { get; } = new AccordionControlElementCollection();
        public HeaderElementInfoCollection HeaderTemplate { get; } = new HeaderElementInfoCollection();
        public event EventHandler Click;
        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
    }
    public class AccordionControlSeparator : AccordionControlElement { }

    public class ElementClickEventArgs : EventArgs
    {
        public ElementClickEventArgs(AccordionControlElement element) { Element = element; }
        public AccordionControlElement Element { get; }
        public bool Handled { get; set; }
    }
    public delegate void ElementClickEventHandler(object sender, ElementClickEventArgs e);
    public class SelectedElementChangedEventArgs : EventArgs
    {
        public SelectedElementChangedEventArgs(AccordionControlElement element) { Element = element; }
        public AccordionControlElement Element { get; }
    }
    public delegate void SelectedElementChangedEventHandler(object sender, SelectedElementChangedEventArgs e);

    public class AccordionOptionsMinimizing { public DefaultBoolean AllowMinimizeMode { get; set; } }
    public class AccordionItemAppearance
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
    }
    public class AccordionAppearances
    {
        public AppearanceObject AccordionControl { get; } = new AppearanceObject();
        public AccordionItemAppearance Item { get; } = new AccordionItemAppearance();
        public AccordionItemAppearance Group { get; } = new AccordionItemAppearance();
    }

    /// <summary>A TreeView of the elements: groups in bold, items selectable; clicking an item selects it.</summary>
    public class AccordionControl : TreeView, ISupportInitialize
    {
        AccordionControlElement selected;
        bool building;
        public AccordionControl()
        {
            HideSelection = false; FullRowSelect = true; ShowLines = false; ShowPlusMinus = false; ShowRootLines = false; ItemHeight = 28; Indent = 12;
            Elements.CollectionChanged += (s, e) => Rebuild();
        }
        public AccordionControlElementCollection Elements { get; } = new AccordionControlElementCollection();
        public bool AllowItemSelection { get; set; } = true;
        public AnimationType AnimationType { get; set; }
        public AccordionAppearances Appearance { get; } = new AccordionAppearances();
        public AccordionOptionsMinimizing OptionsMinimizing { get; } = new AccordionOptionsMinimizing();
        public ScrollBarMode ScrollBarMode { get; set; }
        public bool ShowGroupExpandButtons { get => ShowPlusMinus; set => ShowPlusMinus = value; }
        /// <summary>
        /// Only stored: HamburgerMenu shows the same tree as Standard in this stub, unlike
        /// DevExpress, which lays the accordion out as a hamburger menu.
        /// </summary>
        public AccordionControlViewType ViewType { get; set; }
        public event ElementClickEventHandler ElementClick;
        public event SelectedElementChangedEventHandler SelectedElementChanged;

        public AccordionControlElement SelectedElement
        {
            get => selected;
            set
            {
                if (selected == value) return;
                selected = value;
                building = true;
                SelectedNode = value?.Node;
                building = false;
                if (value != null) SelectedElementChanged?.Invoke(this, new SelectedElementChangedEventArgs(value));
            }
        }
        public new void ExpandAll() { base.ExpandAll(); foreach (var e in All(Elements)) e.Expanded = true; }
        /// <summary>
        /// Unlike ExpandAll, this leaves every element's Expanded flag as it was, so the next
        /// Rebuild reopens the nodes whose elements were expanded. In DevExpress, collapsing
        /// changes the elements' expanded state.
        /// </summary>
        public void CollapseAll() { base.CollapseAll(); }
        static IEnumerable<AccordionControlElement> All(IEnumerable<AccordionControlElement> items) { foreach (var e in items) { yield return e; foreach (var c in All(e.Elements)) yield return c; } }

        void Rebuild()
        {
            building = true;
            BeginUpdate();
            Nodes.Clear();
            Add(Nodes, Elements);
            EndUpdate();
            building = false;
        }
        void Add(TreeNodeCollection target, IEnumerable<AccordionControlElement> items)
        {
            foreach (var el in items)
            {
                el.Changed = Rebuild;
                if (!el.Visible) { el.Node = null; continue; }
                var node = new TreeNode(el is AccordionControlSeparator ? "" : el.Text ?? "") { Tag = el };
                if (el.Style == ElementStyle.Group && !(el is AccordionControlSeparator)) node.NodeFont = new Font(Font, FontStyle.Bold);
                if (!el.Enabled) node.ForeColor = SystemColors.GrayText;
                el.Node = node;
                target.Add(node);
                Add(node.Nodes, el.Elements);
                if (el.Expanded) node.Expand();
            }
        }
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            if (building) return;
            var el = e.Node?.Tag as AccordionControlElement;
            if (el == null || !el.Enabled || el is AccordionControlSeparator || (el.Style == ElementStyle.Group) || !AllowItemSelection) e.Cancel = true;
        }
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            var el = e.Node?.Tag as AccordionControlElement;
            if (el == null || !el.Enabled || el is AccordionControlSeparator) return;
            var args = new ElementClickEventArgs(el);
            ElementClick?.Invoke(this, args);
            el.RaiseClick();
            if (el.Style == ElementStyle.Group) { if (e.Node.IsExpanded) e.Node.Collapse(); else e.Node.Expand(); return; }
            if (!args.Handled && AllowItemSelection) SelectedElement = el;
        }
        public void BeginInit() { building = true; }
        public void EndInit() { building = false; Rebuild(); }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        bool visible = true;
        internal Action Changed;
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(); } }
        public int VisibleIndex { get; set; }
        public int Width { get; set; } = 75;
        public int AbsoluteIndex { get; internal set; }
    }
    public class TreeListColumnCollection : NotifyingCollection<TreeListColumn>
    {
        public void AddRange(TreeListColumn[] cols) => base.AddRange(cols);
        public TreeListColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public TreeListColumn ColumnByFieldName(string fieldName) => this[fieldName];
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a TreeList; its values are read from its data record by column.</summary>
    public class TreeListNode
    {
        internal readonly TreeNode View;
        internal readonly XtraTreeList.TreeList Owner;
        int imageIndex = -1, selectImageIndex = -1, stateImageIndex = -1;
        internal TreeListNode(XtraTreeList.TreeList owner, object record, int id)
        {
            Owner = owner; Record = record; Id = id;
            View = new TreeNode { Tag = this };
            Nodes = new TreeListNodes(owner, View.Nodes, this);
        }
        public int Id { get; }
        internal object Record { get; }
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public object Tag { get; set; }
        public bool HasChildren => Nodes.Count > 0;
        public bool Expanded { get => View.IsExpanded; set { if (value) View.Expand(); else View.Collapse(); } }
        public bool Checked { get => View.Checked; set => View.Checked = value; }
        /// <summary>
        /// Only stored: a node whose Visible is false still shows in this stub, whereas
        /// DevExpress's TreeList hides it.
        /// </summary>
        public bool Visible { get; set; } = true;
        public int ImageIndex { get => imageIndex; set { imageIndex = value; Owner.ApplyImages(this); } }
        public int SelectImageIndex { get => selectImageIndex; set { selectImageIndex = value; Owner.ApplyImages(this); } }
        public int StateImageIndex { get => stateImageIndex; set { stateImageIndex = value; Owner.ApplyImages(this); } }
        public object GetValue(int columnIndex) => columnIndex >= 0 && columnIndex < Owner.Columns.Count ? GetValue(Owner.Columns[columnIndex]) : null;
        public object GetValue(string fieldName) => Members.Get(Record, fieldName);
        public object GetValue(Columns.TreeListColumn column) => column == null ? null : Members.Get(Record, column.FieldName);
        public string GetDisplayText(int columnIndex) => GetValue(columnIndex)?.ToString() ?? "";
        public void SetValue(object column, object value) { var f = column is Columns.TreeListColumn c ? c.FieldName : column is int i && i < Owner.Columns.Count ? Owner.Columns[i].FieldName : column?.ToString(); Members.Set(Record, f, value); Owner.RefreshNodeText(this); }
        public void ExpandAll() => View.ExpandAll();
        public void Collapse() => View.Collapse();
        public void Expand() => View.Expand();
        public void Remove() { (ParentNode?.Nodes ?? Owner.Nodes).RemoveNode(this); }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly XtraTreeList.TreeList owner;
        readonly TreeNodeCollection views;
        readonly TreeListNode parent;
        readonly List<TreeListNode> items = new List<TreeListNode>();
        internal TreeListNodes(XtraTreeList.TreeList owner, TreeNodeCollection views, TreeListNode parent) { this.owner = owner; this.views = views; this.parent = parent; }
        public int Count => items.Count;
        public TreeListNode this[int index] => items[index];
        public TreeListNode FirstNode => items.FirstOrDefault();
        public TreeListNode LastNode => items.LastOrDefault();
        internal void AddNode(TreeListNode n) { n.ParentNode = parent; items.Add(n); views.Add(n.View); owner.RefreshNodeText(n); }
        internal void RemoveNode(TreeListNode n) { items.Remove(n); views.Remove(n.View); }
        public void Clear() { items.Clear(); views.Clear(); }
        public IEnumerator<TreeListNode> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList
{
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;

    public class TreeListOptionsView
    {
        /// <summary>
        /// Nothing reads these view options here. ShowCheckBoxes never turns on the tree's check
        /// boxes, and ShowColumns draws no column header, since only the first visible column is
        /// shown as node text. DevExpress's TreeList shows both.
        /// </summary>
        public bool ShowColumns { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowCheckBoxes { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }
    public class TreeListOptionsBehavior { public bool Editable { get; set; } = true; }
    /// <summary>
    /// Only stored: the underlying TreeView always selects a single node, whereas DevExpress lets
    /// several nodes be selected when this is true.
    /// </summary>
    public class TreeListOptionsSelection { public bool MultiSelect { get; set; } }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class NodeEventArgs : EventArgs { public NodeEventArgs(TreeListNode node) { Node = node; } public TreeListNode Node { get; } }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    /// <summary>A TreeView built from DataSource rows linked by KeyFieldName/ParentFieldName; the node text is the first visible column.</summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        object dataSource;
        TreeListNode focused;
        object selectImageList;
        bool settingFocus;
        public TreeList()
        {
            HideSelection = false; FullRowSelect = true;
            Nodes = new TreeListNodes(this, base.Nodes, null);
            Columns.CollectionChanged += (s, e) => { int i = 0; foreach (var c in Columns) { c.AbsoluteIndex = i++; c.Changed = RefreshTexts; } RefreshTexts(); };
        }
        public new TreeListNodes Nodes { get; }
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        /// <summary>
        /// Never read in this stub: roots are the rows whose parent key is null, matches no row's
        /// key, or is the row's own key. DevExpress's TreeList uses RootValue to identify root
        /// records.
        /// </summary>
        public object RootValue { get; set; } = 0;
        /// <summary>
        /// Hides TreeView's BorderStyle and is only stored, so the tree keeps its own border
        /// whatever value is set. In DevExpress, NoBorder removes the border.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        public int FixedLineWidth { get; set; }
        public int HorzScrollStep { get; set; }
        public int MinWidth { get; set; }
        public int RowHeight { get => ItemHeight; set { if (value > 0) ItemHeight = value; } }
        public int TreeLevelWidth { get => Indent; set { if (value > 0) Indent = value; } }
        /// <summary>Images for the nodes: an ImageList, or an SvgImageCollection rendered to bitmaps.</summary>
        public object SelectImageList
        {
            get => selectImageList;
            set { selectImageList = value; ImageList = value as ImageList ?? (value as SvgImageCollection)?.ToImageList(); }
        }
        public object StateImageList { get; set; }
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler NodeChanged;

        public object DataSource { get => dataSource; set { dataSource = value; PopulateFromSource(); } }
        public void RefreshDataSource() => PopulateFromSource();

        /// <summary>Builds the nodes: a row whose parent key matches no row's key is a root.</summary>
        void PopulateFromSource()
        {
            BeginUpdate();
            Nodes.Clear();
            var oldFocused = focused;
            focused = null;
            var rows = new List<object>();
            if (dataSource is IEnumerable e && !(dataSource is string)) foreach (var r in (dataSource is IListSource ls ? ls.GetList() : e)) rows.Add(r);
            if (Columns.Count == 0 && rows.Count > 0)
            {
                var props = Members.ItemProperties(dataSource);
                Columns.BeginUpdate();
                foreach (PropertyDescriptor p in props)
                    if (!string.Equals(p.Name, KeyFieldName, StringComparison.OrdinalIgnoreCase) && !string.Equals(p.Name, ParentFieldName, StringComparison.OrdinalIgnoreCase))
                        Columns.Add(new TreeListColumn { FieldName = p.Name, Caption = p.DisplayName, Visible = true });
                Columns.EndUpdate();
            }
            var byKey = new Dictionary<string, TreeListNode>();
            var created = new List<(TreeListNode node, object parentKey)>();
            int id = 0;
            foreach (var r in rows)
            {
                var node = new TreeListNode(this, r, id++);
                var key = Members.Get(r, KeyFieldName);
                if (key != null && !byKey.ContainsKey(key.ToString())) byKey[key.ToString()] = node;
                created.Add((node, Members.Get(r, ParentFieldName)));
            }
            foreach (var (node, parentKey) in created)
            {
                if (parentKey != null && byKey.TryGetValue(parentKey.ToString(), out var parent) && parent != node) parent.Nodes.AddNode(node);
                else Nodes.AddNode(node);
            }
            EndUpdate();
            if (oldFocused != null) FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(oldFocused, null));
            if (Nodes.Count > 0) FocusedNode = Nodes[0];
        }
        internal void RefreshNodeText(TreeListNode n)
        {
            var col = Columns.FirstOrDefault(c => c.Visible);
            n.View.Text = col == null ? n.Record?.ToString() ?? "" : n.GetValue(col)?.ToString() ?? "";
        }
        void RefreshTexts() { foreach (var n in AllNodes()) RefreshNodeText(n); }
        internal void ApplyImages(TreeListNode n) { n.View.ImageIndex = n.ImageIndex; n.View.SelectedImageIndex = n.SelectImageIndex >= 0 ? n.SelectImageIndex : n.ImageIndex; n.View.StateImageIndex = n.StateImageIndex; }
        public IEnumerable<TreeListNode> AllNodes() { var stack = new Stack<TreeListNode>(Nodes.Reverse()); while (stack.Count > 0) { var n = stack.Pop(); yield return n; foreach (var c in n.Nodes.Reverse()) stack.Push(c); } }

        public TreeListNode FocusedNode
        {
            get => focused;
            set
            {
                if (value == focused) return;
                var old = focused;
                focused = value;
                settingFocus = true;
                SelectedNode = value?.View;
                settingFocus = false;
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
            }
        }
        protected override void OnAfterSelect(TreeViewEventArgs e) { base.OnAfterSelect(e); if (!settingFocus) FocusedNode = e.Node?.Tag as TreeListNode; }
        public object GetFocusedRow() => focused?.Record;
        public object GetDataRecordByNode(TreeListNode node) => node?.Record;
        public object GetRow(int nodeId) => AllNodes().FirstOrDefault(n => n.Id == nodeId)?.Record;
        public TreeListNode FindNodeByID(int nodeId) => AllNodes().FirstOrDefault(n => n.Id == nodeId);
        public TreeListNode FindNodeByKeyID(object key) => AllNodes().FirstOrDefault(n => Equals(Members.Get(n.Record, KeyFieldName)?.ToString(), key?.ToString()));
        public object GetFocusedDisplayText() => focused?.View.Text;
        public void RefreshNode(TreeListNode node) { RefreshNodeText(node); NodeChanged?.Invoke(this, new NodeEventArgs(node)); }
        public void BeginInit() { }
        public void EndInit() { }
        public void ForceInitialize() { }
    }
}

namespace DevExpress.XtraCharts
{
    public enum ViewType { Pie, Doughnut, Bar, Line }
    public enum PieSeriesLabelPosition { Inside, Outside, TwoColumns, Radial, Tangent }
    public enum ResolveOverlappingMode { None, Default, HideOverlapped, JustifyAroundPoint, JustifyAllAroundPoint }

    public class SeriesPoint
    {
        public SeriesPoint(object argument, params double[] values) { Argument = argument?.ToString(); Values = values ?? new double[0]; }
        public SeriesPoint(object argument, double value) : this(argument, new[] { value }) { }
        public string Argument { get; set; }
        public double[] Values { get; set; }
        public Color Color { get; set; }
        public object Tag { get; set; }
    }
    public class SeriesPointCollection : NotifyingCollection<SeriesPoint> { public void AddRange(SeriesPoint[] points) => base.AddRange(points); }

    public class SeriesLabelBase
    {
        public string TextPattern { get; set; } = "{V}";
        public bool Visible { get; set; } = true;
        /// <summary>
        /// Font and TextColor of series labels are never read: OnPaint draws every point label in
        /// the control's font and in black.
        /// </summary>
        public Font Font { get; set; }
        public Color TextColor { get; set; }
    }
    public class PieSeriesLabel : SeriesLabelBase
    {
        /// <summary>
        /// Neither Position nor ResolveOverlappingMode is read in this stub. Labels always sit a
        /// third of the diameter out from the pie's center, so Outside and TwoColumns labels still
        /// appear inside.
        /// </summary>
        public PieSeriesLabelPosition Position { get; set; }
        public ResolveOverlappingMode ResolveOverlappingMode { get; set; }
    }

    public class SeriesTitle { public string Text { get; set; } public DefaultBoolean Visibility { get; set; } = DefaultBoolean.True; }
    public class SeriesTitleCollection : NotifyingCollection<SeriesTitle> { public void AddRange(SeriesTitle[] titles) => base.AddRange(titles); }
    public class PieTotalLabel
    {
        public bool Visible { get; set; }
        public string TextPattern { get; set; } = "{TV}";
        public Font Font { get; set; }
        public Color TextColor { get; set; }
    }
    public class SeriesViewBase : ISupportInitialize { void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { } }
    public class PieSeriesView : SeriesViewBase
    {
        /// <summary>
        /// Titles are never drawn in this stub, though DevExpress draws a series' titles with its
        /// pie.
        /// </summary>
        public SeriesTitleCollection Titles { get; } = new SeriesTitleCollection();
        public PieTotalLabel TotalLabel { get; } = new PieTotalLabel();
    }
    /// <summary>
    /// HoleRadiusPercent is never read: a doughnut series is drawn as a full pie here, with no hole
    /// cut by this percent as DevExpress does.
    /// </summary>
    public class DoughnutSeriesView : PieSeriesView { public int HoleRadiusPercent { get; set; } = 60; }

    public class Series : ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        internal Action Changed;
        SeriesViewBase view;
        public Series() : this(null, ViewType.Pie) { }
        public Series(string name, ViewType viewType)
        {
            Name = name;
            // Only Doughnut gets its own view; Bar and Line series get a PieSeriesView and are
            // painted as pies in this stub, unlike DevExpress, which draws bars and lines for
            // them.
            view = viewType == ViewType.Doughnut ? new DoughnutSeriesView() : new PieSeriesView();
            Label = new PieSeriesLabel();
            Points.CollectionChanged += (s, e) => Changed?.Invoke();
        }
        public string Name { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public SeriesViewBase View { get => view; set { view = value; Changed?.Invoke(); } }
        public SeriesLabelBase Label { get; set; }
        public DefaultBoolean LabelsVisibility { get; set; }
        public bool Visible { get; set; } = true;
    }
    public class SeriesCollection : NotifyingCollection<Series> { public void AddRange(Series[] series) => base.AddRange(series); }
    public class Legend { public string Name { get; set; } public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default; }

    /// <summary>Draws its series as pies (one per series, side by side) with labels, the total and a legend.</summary>
    public class ChartControl : Control, ISupportInitialize
    {
        static readonly Color[] Palette = { Color.SteelBlue, Color.Orange, Color.SeaGreen, Color.IndianRed, Color.MediumPurple, Color.Goldenrod, Color.Teal };
        public ChartControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Series.CollectionChanged += (s, e) => { foreach (var x in Series) x.Changed = Invalidate; Invalidate(); };
            BackColor = SystemColors.Window;
        }
        public SeriesCollection Series { get; } = new SeriesCollection();
        public Series[] SeriesSerializable { get => Series.ToArray(); set { Series.Clear(); Series.AddRange(value); } }
        public Legend Legend { get; } = new Legend();
        public void BeginInit() { }
        public void EndInit() => Invalidate();
        public void RefreshData() => Invalidate();

        /// <summary>Replaces {A}, {V}, {VP} and {TV} (with optional :format) in a label pattern.</summary>
        internal static string Format(string pattern, string argument, double value, double total)
        {
            // Only the A, V, VP and TV placeholders are replaced here. Others, such as {S} for the
            // series name in DevExpress, are left in the text as typed.
            return Regex.Replace(pattern ?? "{V}", "\\{(A|VP|TV|V)(?::([^}]*))?\\}", m =>
            {
                var fmt = m.Groups[2].Success ? m.Groups[2].Value : null;
                switch (m.Groups[1].Value)
                {
                    case "A": return argument;
                    case "VP": return (total == 0 ? 0 : value / total).ToString(fmt ?? "P0", CultureInfo.CurrentCulture);
                    case "TV": return total.ToString(fmt ?? "G", CultureInfo.CurrentCulture);
                    default: return value.ToString(fmt ?? "G", CultureInfo.CurrentCulture);
                }
            });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            var shown = Series.Where(s => s.Visible).ToList();
            if (shown.Count == 0) return;
            bool legend = Legend.Visibility != DefaultBoolean.False;
            int legendWidth = legend ? 150 : 0;
            int cellW = Math.Max(1, (Width - legendWidth) / shown.Count);
            var legendEntries = new List<(string text, Color color)>();
            for (int si = 0; si < shown.Count; si++)
            {
                var s = shown[si];
                var pts = s.Points.Where(p => p.Values.Length > 0 && p.Values[0] > 0).ToList();
                double total = pts.Sum(p => p.Values[0]);
                int d = Math.Max(10, Math.Min(cellW, Height) - 30);
                var rect = new Rectangle(si * cellW + (cellW - d) / 2, (Height - d) / 2, d, d);
                float start = -90;
                for (int i = 0; i < pts.Count; i++)
                {
                    var p = pts[i];
                    var color = p.Color.IsEmpty ? Palette[i % Palette.Length] : p.Color;
                    float sweep = total == 0 ? 0 : (float)(p.Values[0] / total * 360);
                    using (var b = new SolidBrush(color)) g.FillPie(b, rect, start, sweep);
                    g.DrawPie(Pens.White, rect, start, sweep);
                    if (s.LabelsVisibility != DefaultBoolean.False && (s.Label?.Visible ?? true))
                    {
                        var text = Format(s.Label?.TextPattern, p.Argument, p.Values[0], total);
                        double mid = (start + sweep / 2) * Math.PI / 180;
                        var c = new PointF(rect.X + d / 2f + (float)(Math.Cos(mid) * d / 3), rect.Y + d / 2f + (float)(Math.Sin(mid) * d / 3));
                        var size = g.MeasureString(text, Font);
                        g.DrawString(text, Font, Brushes.Black, c.X - size.Width / 2, c.Y - size.Height / 2);
                    }
                    legendEntries.Add((p.Argument, color));
                    start += sweep;
                }
                if (s.View is PieSeriesView pv && pv.TotalLabel.Visible)
                {
                    var text = Format(pv.TotalLabel.TextPattern, null, total, total);
                    var f = pv.TotalLabel.Font ?? Font;
                    var size = g.MeasureString(text, f);
                    using (var b = new SolidBrush(pv.TotalLabel.TextColor.IsEmpty ? Color.Black : pv.TotalLabel.TextColor))
                        g.DrawString(text, f, b, rect.X + (d - size.Width) / 2, rect.Y + (d - size.Height) / 2);
                }
            }
            if (legend)
            {
                int y = 10;
                foreach (var (text, color) in legendEntries)
                {
                    using (var b = new SolidBrush(color)) g.FillRectangle(b, Width - legendWidth + 5, y + 2, 12, 12);
                    g.DrawString(text ?? "", Font, Brushes.Black, Width - legendWidth + 22, y);
                    y += 18;
                }
            }
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum SearchOptions { None = 0, CaseSensitive = 1, WholeWord = 2 }

    public class DocumentRange
    {
        /// <summary>
        /// Start is a plain character offset into the control's text in this stub, where
        /// DevExpress's DocumentRange gives its start as a DocumentPosition.
        /// </summary>
        internal DocumentRange(int start, int length) { Start = start; Length = length; }
        public int Start { get; }
        public int Length { get; }
    }
    public class Hyperlink
    {
        internal Hyperlink(DocumentRange range) { Range = range; }
        public DocumentRange Range { get; }
        public string NavigateUri { get; set; }
        public string ToolTip { get; set; }
    }
    public class HyperlinkCollection : IEnumerable<Hyperlink>
    {
        readonly List<Hyperlink> items = new List<Hyperlink>();
        readonly XtraRichEdit.RichEditControl owner;
        internal HyperlinkCollection(XtraRichEdit.RichEditControl owner) { this.owner = owner; }
        public int Count => items.Count;
        public Hyperlink this[int index] => items[index];
        /// <summary>Marks the range as a link (underlined, blue); clicking it raises the control's HyperlinkClick.</summary>
        public Hyperlink Create(DocumentRange range) { var h = new Hyperlink(range); items.Add(h); owner.StyleLink(range); return h; }
        public void Clear() => items.Clear();
        internal Hyperlink At(int position) => items.FirstOrDefault(h => position >= h.Range.Start && position < h.Range.Start + h.Range.Length);
        public IEnumerator<Hyperlink> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    /// <summary>The text of a RichEditControl.</summary>
    public class Document
    {
        readonly XtraRichEdit.RichEditControl owner;
        internal Document(XtraRichEdit.RichEditControl owner) { this.owner = owner; Hyperlinks = new HyperlinkCollection(owner); }
        public HyperlinkCollection Hyperlinks { get; }
        public string Text { get => owner.Text; set => owner.Text = value; }
        public DocumentRange Range => new DocumentRange(0, owner.TextLength);
        public DocumentRange[] FindAll(string text, SearchOptions options)
        {
            var result = new List<DocumentRange>();
            if (string.IsNullOrEmpty(text)) return result.ToArray();
            // Only CaseSensitive is read, and WholeWord is ignored. Searching "cat" in
            // "concatenate" returns a range at offset 3, whereas DevExpress with WholeWord returns
            // whole words only.
            var cmp = (options & SearchOptions.CaseSensitive) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var all = owner.Text;
            for (int i = all.IndexOf(text, cmp); i >= 0; i = all.IndexOf(text, i + text.Length, cmp)) result.Add(new DocumentRange(i, text.Length));
            return result.ToArray();
        }
        public void AppendText(string text) => owner.AppendText(text);
    }
}

namespace DevExpress.XtraRichEdit
{
    using DevExpress.XtraRichEdit.API.Native;

    /// <summary>
    /// Only stored: Simple, Draft and PrintLayout all show the same RichTextBox here, whereas
    /// DevExpress's PrintLayout shows the text on pages.
    /// </summary>
    public enum RichEditViewType { Simple, Draft, PrintLayout }
    public enum DocumentLayoutUnit { Document, Twip, Pixel, Point, Inch, Millimeter, Centimeter }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public HyperlinkClickEventArgs(Hyperlink hyperlink) { Hyperlink = hyperlink; }
        public Hyperlink Hyperlink { get; }
        public bool Handled { get; set; }
        public Keys ModifierKeys { get; set; }
    }
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public class RichEditAppearance { public AppearanceObject Text { get; } = new AppearanceObject(); }

    /// <summary>A read/write RichTextBox with DevExpress's Document (find, hyperlinks) and HyperlinkClick.</summary>
    public class RichEditControl : RichTextBox
    {
        public RichEditControl() { Document = new Document(this); Appearance.Text.Changed += (s, e) => Appearance.Text.ApplyTo(this); DetectUrls = false; }
        public Document Document { get; }
        public RichEditAppearance Appearance { get; } = new RichEditAppearance();
        public RichEditViewType ActiveViewType { get; set; }
        public DocumentLayoutUnit LayoutUnit { get; set; }
        public event HyperlinkClickEventHandler HyperlinkClick;
        public override string Text { get => base.Text; set { base.Text = value; Document?.Hyperlinks.Clear(); } }
        internal void StyleLink(DocumentRange r)
        {
            int ss = SelectionStart, sl = SelectionLength;
            Select(r.Start, r.Length);
            SelectionColor = Color.Blue;
            SelectionFont = new Font(Font, FontStyle.Underline);
            Select(ss, sl);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var link = Document.Hyperlinks.At(GetCharIndexFromPosition(e.Location));
            if (link != null) HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs(link) { ModifierKeys = ModifierKeys });
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A panel docked to one side of its parent, with a splitter line on its inner edge.</summary>
    public class SidePanel : Panel
    {
        public SidePanel() { Padding = new Padding(0, 0, 1, 0); }
        /// <summary>
        /// Only stored: the panel has no edge to drag in this stub, unlike DevExpress's SidePanel,
        /// which lets the user resize it when this is true.
        /// </summary>
        public bool AllowResize { get; set; } = true;
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Dock == DockStyle.Left) e.Graphics.DrawLine(SystemPens.ControlDark, Width - 1, 0, Width - 1, Height);
            else if (Dock == DockStyle.Right) e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, 0, Height);
        }
    }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>Base of splash forms.</summary>
    public class SplashScreen : XtraEditors.XtraForm
    {
        public SplashScreen() { FormBorderStyle = FormBorderStyle.None; StartPosition = FormStartPosition.CenterScreen; ShowInTaskbar = false; TopMost = true; }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    /// <summary>Shows a splash form of the given type until the parent form is shown (plus ClosingDelay ms).</summary>
    public class SplashScreenManager : Component
    {
        static Form current;
        readonly Type splashType;
        public SplashScreenManager() { }
        /// <summary>
        /// useFadeIn and useFadeOut are ignored here, so the splash form appears and closes at once
        /// without the fade DevExpress applies.
        /// </summary>
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
            : this(parentForm, splashFormType, useFadeIn, useFadeOut, false) { }
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            ParentForm = parentForm; splashType = splashFormType;
            if (throwExceptionIfAlreadyOpened && current != null && !current.IsDisposed) throw new InvalidOperationException("Splash form has already been displayed.");
            if (parentForm != null && splashFormType != null)
            {
                // The splash form is created and shown on the calling thread and refreshed once
                // after Show. DevExpress instead runs the splash form on a separate thread, so it
                // keeps painting while the caller is busy.
                ShowForm(splashFormType);
                parentForm.Shown += (s, e) =>
                {
                    if (ClosingDelay <= 0) { CloseForm(); return; }
                    var t = new Timer { Interval = ClosingDelay };
                    t.Tick += (s2, e2) => { t.Dispose(); CloseForm(); };
                    t.Start();
                };
            }
        }
        public Form ParentForm { get; }
        public int ClosingDelay { get; set; }
        public static bool IsSplashFormVisible => current != null && !current.IsDisposed && current.Visible;
        public static void ShowForm(Type splashFormType)
        {
            CloseForm();
            if (splashFormType == null || !typeof(Form).IsAssignableFrom(splashFormType)) return;
            current = (Form)Activator.CreateInstance(splashFormType);
            current.Show();
            current.Refresh();
        }
        public static void CloseForm() { if (current != null && !current.IsDisposed) current.Close(); current = null; }
    }
}
