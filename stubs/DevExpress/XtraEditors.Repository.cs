// Stands in for DevExpress's DevExpress.XtraEditors.Repository types of the same names: the settings
// ("Properties") objects of the editors; each tells the editor that owns it when a setting changes.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Imitates the DevExpress repository items, the settings objects behind editors and grid
    /// in-place editors; each can create the editor it describes. Setters that affect display, the
    /// appearance objects and the item, button and column collections call Changed, which tells the
    /// owning BaseEdit through OnPropertiesChanged unless BeginInit has been called without
    /// EndInit; EndInit then sends one notice. The event raisers hand back to the editors what
    /// handlers decided: false when an EditValueChanging handler cancels, or the text that a
    /// CustomDisplayText handler set. The checked combo waits to build its items from a data source
    /// until GetItems is called, and Members reads and writes named fields of rows that are a
    /// DataRowView, a DataRow, a dictionary or a plain object.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        internal BaseEdit OwnerEdit;
        bool readOnly, initializing;
        BorderStyles borderStyle;
        public RepositoryItem()
        {
            foreach (var a in new[] { Appearance, AppearanceDisabled, AppearanceReadOnly, AppearanceFocused }) a.Changed += (s, e) => Changed();
        }
        protected internal void Changed() { if (!initializing) OwnerEdit?.OnPropertiesChanged(); }
        public string Name { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public bool ReadOnly { get => readOnly; set { readOnly = value; Changed(); } }
        public BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; Changed(); } }
        /// <summary>
        /// AutoHeight, AllowFocused, UseReadOnlyAppearance and NullText are plain properties in
        /// this stub and never call Changed, so the owning editor is not told when they change,
        /// unlike DevExpress, where setting such a repository item property refreshes its editor.
        /// </summary>
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public bool UseReadOnlyAppearance { get; set; } = true;
        public string NullText { get; set; } = "";
        public object Tag { get; set; }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);
        internal bool RaiseEditValueChanging(object sender, object oldValue, object newValue)
        { var e = new ChangingEventArgs(oldValue, newValue); EditValueChanging?.Invoke(sender, e); return !e.Cancel; }
        internal string GetDisplayText(object sender, object value, string text)
        { if (CustomDisplayText == null) return text; var e = new CustomDisplayTextEventArgs(value, text); CustomDisplayText(sender, e); return e.DisplayText; }
        internal bool HasCustomDisplayText => CustomDisplayText != null;
        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Changed(); }
        /// <summary>The editor that this item describes (used for grid in-place editors).</summary>
        public virtual BaseEdit CreateEditor() => new TextEdit();
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength; char passwordChar; bool useSystemPasswordChar;
        public int MaxLength { get => maxLength; set { maxLength = value; Changed(); } }
        public char PasswordChar { get => passwordChar; set { passwordChar = value; Changed(); } }
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; Changed(); } }
        public CharacterCasing CharacterCasing { get; set; }
        public override BaseEdit CreateEditor() => new TextEdit();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;
        public RepositoryItemButtonEdit() { Buttons.CollectionChanged += (s, e) => Changed(); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; Changed(); } }
        public Padding Padding { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        public event EventHandler Click;
        internal void RaiseButtonClick(object sender, EditorButton b)
        { ButtonPressed?.Invoke(sender, new ButtonPressedEventArgs(b)); ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(b)); }
        internal void RaiseClick(object sender) => Click?.Invoke(sender, EventArgs.Empty);
        public override BaseEdit CreateEditor() => new ButtonEdit();
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Items.CollectionChanged += (s, e) => Changed(); }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public int DropDownRows { get; set; } = 7;
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); SelectedValueChanged?.Invoke(sender, EventArgs.Empty); }
        public override BaseEdit CreateEditor() => new ComboBoxEdit();
    }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        object dataSource; string displayMember, valueMember;
        public RepositoryItemLookUpEdit() { Columns.CollectionChanged += (s, e) => Changed(); }
        public object DataSource { get => dataSource; set { dataSource = value; Changed(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value; Changed(); } }
        public string ValueMember { get => valueMember; set { valueMember = value; Changed(); } }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowFooter { get; set; } = true;
        public bool ShowHeader { get; set; } = true;
        public int DropDownRows { get; set; } = 7;
        public override BaseEdit CreateEditor() => new LookUpEdit();
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        object dataSource; string displayMember, valueMember;
        public RepositoryItemCheckedComboBoxEdit() { Items.CollectionChanged += (s, e) => Changed(); }
        public object DataSource { get => dataSource; set { dataSource = value; Rebind(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value; Rebind(); } }
        public string ValueMember { get => valueMember; set { valueMember = value; Rebind(); } }
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        /// <summary>The items; in bound mode made from the data source first, if not yet (the editor does it when it is next shown).</summary>
        public CheckedListBoxItemCollection GetItems() { if (BindPending) RebuildItems(); return Items; }
        public char SeparatorChar { get; set; } = ',';
        public int DropDownRows { get; set; } = 7;
        internal bool BindPending { get; private set; }
        void Rebind() { BindPending = dataSource is IEnumerable && !(dataSource is string); Changed(); }
        /// <summary>With a data source the items are its rows, in place of what Items held: value = ValueMember, text = DisplayMember.</summary>
        void RebuildItems()
        {
            BindPending = false;
            Items.BeginUpdate();
            Items.Clear();
            foreach (var row in (IEnumerable)dataSource)
                Items.Add(new CheckedListBoxItem(StubSupport.Members.Get(row, valueMember), StubSupport.Members.Get(row, displayMember)?.ToString()));
            Items.EndUpdate();
            Changed();
        }
        public override BaseEdit CreateEditor() => new CheckedComboBoxEdit();
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        ScrollBars scrollBars = ScrollBars.Vertical; bool wordWrap = true;
        public ScrollBars ScrollBars { get => scrollBars; set { scrollBars = value; Changed(); } }
        public bool WordWrap { get => wordWrap; set { wordWrap = value; Changed(); } }
        public override BaseEdit CreateEditor() => new MemoEdit();
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption;
        public string Caption { get => caption; set { caption = value; Changed(); } }
        public bool Enabled { get; set; } = true;
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public override BaseEdit CreateEditor() => new CheckEdit();
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        int columns; RadioGroupItemsLayout itemsLayout;
        public RepositoryItemRadioGroup() { Items.CollectionChanged += (s, e) => Changed(); }
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get => columns; set { columns = value; Changed(); } }
        public RadioGroupItemsLayout ItemsLayout { get => itemsLayout; set { itemsLayout = value; Changed(); } }
        public override BaseEdit CreateEditor() => new RadioGroup();
    }

    public class InitialImageOptions : Utils.ImageOptions { }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        PictureSizeMode sizeMode;
        public RepositoryItemPictureEdit() { InitialImageOptions.Changed = Changed; }
        public PictureSizeMode SizeMode { get => sizeMode; set { sizeMode = value; Changed(); } }
        public InitialImageOptions InitialImageOptions { get; } = new InitialImageOptions();
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public Size SvgImageSize { get => InitialImageOptions.SvgImageSize; set { InitialImageOptions.SvgImageSize = value; Changed(); } }
        public bool ShowMenu { get; set; } = true;
        public override BaseEdit CreateEditor() => new PictureEdit();
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        int minimum, maximum = 100;
        public int Minimum { get => minimum; set { minimum = value; Changed(); } }
        public int Maximum { get => maximum; set { maximum = value; Changed(); } }
        public int Step { get; set; } = 10;
        public bool PercentView { get; set; } = true;
        public bool ShowTitle { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public override BaseEdit CreateEditor() => new ProgressBarControl();
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        public int MarqueeAnimationSpeed { get; set; } = 100;
        public override BaseEdit CreateEditor() => new MarqueeProgressBarControl();
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public string Caption { get; set; }
        public bool SingleClick { get; set; }
        public event OpenLinkEventHandler OpenLink;
        internal void RaiseOpenLink(object sender, OpenLinkEventArgs e) => OpenLink?.Invoke(sender, e);
        /// <summary>
        /// This stub creates a plain TextEdit, unlike DevExpress, whose RepositoryItemHyperLinkEdit
        /// creates a HyperLinkEdit.
        /// </summary>
        public override BaseEdit CreateEditor() => new TextEdit();
    }

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    /// <summary>The repository items a grid or ribbon keeps for its in-place editors.</summary>
    public class RepositoryItemCollection : StubSupport.NotifyingCollection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) => base.AddRange(items);
    }
}

namespace DevExpress.StubSupport
{
    /// <summary>Reads a named member of a row object (property, DataRowView column or dictionary key).</summary>
    public static class Members
    {
        /// <summary>The list behind a data source (IListSource, DataSet table by member, or the list itself).</summary>
        public static IList GetList(object dataSource, string dataMember = null)
        {
            if (dataSource is System.Data.DataSet ds) return string.IsNullOrEmpty(dataMember) ? (ds.Tables.Count > 0 ? ds.Tables[0].DefaultView : null) : ds.Tables[dataMember]?.DefaultView;
            if (dataSource is IListSource ls) return ls.GetList();
            return dataSource as IList;
        }
        /// <summary>The properties of the items of a data source.</summary>
        public static PropertyDescriptorCollection ItemProperties(object dataSource, string dataMember = null)
        {
            var list = GetList(dataSource, dataMember);
            if (list is ITypedList tl) return tl.GetItemProperties(null);
            var t = list?.GetType() ?? dataSource?.GetType();
            var elem = t == null ? null : t.IsArray ? t.GetElementType()
                : t.GetInterfaces().Concat(new[] { t }).Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
            if (elem != null && elem != typeof(object)) return TypeDescriptor.GetProperties(elem);
            if (list != null && list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
            return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
        }
        public static object Get(object row, string name)
        {
            if (row == null) return null;
            if (string.IsNullOrEmpty(name)) return row;
            if (row is System.Data.DataRowView drv) return drv.Row.Table.Columns.Contains(name) ? drv[name] : null;
            if (row is System.Data.DataRow dr) return dr.Table.Columns.Contains(name) ? dr[name] : null;
            if (row is IDictionary d) return d.Contains(name) ? d[name] : null;
            var p = TypeDescriptor.GetProperties(row).Find(name, true);
            return p?.GetValue(row);
        }
        public static void Set(object row, string name, object value)
        {
            if (row == null || string.IsNullOrEmpty(name)) return;
            if (row is System.Data.DataRowView drv) { drv[name] = value ?? DBNull.Value; return; }
            if (row is System.Data.DataRow dr) { dr[name] = value ?? DBNull.Value; return; }
            if (row is IDictionary d) { d[name] = value; return; }
            var p = TypeDescriptor.GetProperties(row).Find(name, true);
            if (p != null && !p.IsReadOnly) p.SetValue(row, value == null || p.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
        }
    }
}
