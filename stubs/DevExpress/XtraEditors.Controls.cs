// Stands in for DevExpress's DevExpress.XtraEditors.Controls types of the same names
// (editor buttons, radio/list/check items, item collections, lookup columns, editor enums and events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.StubSupport;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Imitates the DevExpress editor-control types: enums, editor buttons, radio, list and
    /// checked-list items, lookup columns and the argument types of editor events. Each item
    /// collection derives from NotifyingCollection, a Collection&lt;T&gt; that raises
    /// CollectionChanged after each insert, remove, replace or clear. Between BeginUpdate and
    /// EndUpdate a count of nested calls holds those events back, and the EndUpdate that brings the
    /// count to zero raises one, so AddRange gives a single notice. A CheckedListBoxItem reports
    /// each CheckState change through a callback that its collection sets when the item is
    /// inserted, and the collection passes the item on through its own StateChanged.
    /// </summary>
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, OK, Plus, Minus, Redo, Undo, Delete, Search, Clear, Separator, DropDown }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
    public enum CameraMenuItemVisibility { Auto, Always, Never }

    /// <summary>A button shown at the side of a ButtonEdit or ComboBoxEdit.</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public Utils.ImageOptions ImageOptions { get; } = new Utils.ImageOptions();
        internal string Glyph => !string.IsNullOrEmpty(Caption) ? Caption : Kind == ButtonPredefines.Combo || Kind == ButtonPredefines.DropDown || Kind == ButtonPredefines.Down ? "▼" : Kind == ButtonPredefines.Close || Kind == ButtonPredefines.Delete || Kind == ButtonPredefines.Clear ? "×" : Kind == ButtonPredefines.Plus ? "+" : Kind == ButtonPredefines.Minus ? "-" : Kind == ButtonPredefines.Search ? "?" : "…";
    }

    public class EditorButtonCollection : NotifyingCollection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) => base.AddRange(buttons);
    }

    /// <summary>The items of a ComboBoxEdit: plain objects shown by their ToString().</summary>
    public class ComboBoxItemCollection : NotifyingCollection<object>
    {
        public void AddRange(object[] items) => base.AddRange(items);
        public void AddRange(ICollection items) => base.AddRange(items.Cast<object>());
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) : this(value, description, true, null, "") { }
        public RadioGroupItem(object value, string description, bool enabled) : this(value, description, enabled, null, "") { }
        public RadioGroupItem(object value, string description, bool enabled, object tag) : this(value, description, enabled, tag, "") { }
        public RadioGroupItem(object value, string description, bool enabled, object tag, string accessibleName)
        { Value = value; Description = description; Enabled = enabled; Tag = tag; AccessibleName = accessibleName; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public string AccessibleName { get; set; }
        public override string ToString() => Description ?? Value?.ToString() ?? "";
    }
    public class RadioGroupItemCollection : NotifyingCollection<RadioGroupItem>
    {
        public void AddRange(RadioGroupItem[] items) => base.AddRange(items);
        public int GetItemIndexByValue(object value) { for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value)) return i; return -1; }
    }

    public class ListBoxItem
    {
        public ListBoxItem() { }
        public ListBoxItem(object value) { Value = value; }
        public ListBoxItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }
        internal string displayText;
        public override string ToString() => Description ?? displayText ?? Value?.ToString() ?? "";
    }

    /// <summary>An item of a checked list; changing its state updates the list it is in.</summary>
    public class CheckedListBoxItem : ListBoxItem
    {
        CheckState state;
        internal Action<CheckedListBoxItem> StateChanged;
        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object value) : base(value) { }
        public CheckedListBoxItem(object value, bool isChecked) : base(value) { state = isChecked ? CheckState.Checked : CheckState.Unchecked; }
        public CheckedListBoxItem(object value, string description) : base(value, description) { }
        public CheckedListBoxItem(object value, string description, CheckState state) : base(value, description) { this.state = state; }
        public CheckState CheckState { get => state; set { state = value; StateChanged?.Invoke(this); } }
        public bool Enabled { get; set; } = true;
    }

    public class CheckedListBoxItemCollection : NotifyingCollection<CheckedListBoxItem>
    {
        internal Action<CheckedListBoxItem> StateChanged;
        public int Add(object value) { var item = value as CheckedListBoxItem ?? new CheckedListBoxItem(value); base.Add(item); return Count - 1; }
        public int Add(object value, bool isChecked) => Add(new CheckedListBoxItem(value, isChecked));
        public int Add(object value, string description) => Add(new CheckedListBoxItem(value, description));
        public void AddRange(CheckedListBoxItem[] items) => base.AddRange(items);
        /// <summary>Values (or items): each becomes an unchecked item.</summary>
        public void AddRange(object[] items) { BeginUpdate(); foreach (var i in items) Add(i); EndUpdate(); }
        protected override void InsertItem(int index, CheckedListBoxItem item) { item.StateChanged = i => StateChanged?.Invoke(i); base.InsertItem(index, item); }
        /// <summary>The values of the checked items.</summary>
        public List<object> GetCheckedValues() => this.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
        public int IndexOfValue(object value) { for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value)) return i; return -1; }
    }

    public class ListBoxItemCollection : NotifyingCollection<object>
    {
        public void AddRange(object[] items) => base.AddRange(items);
    }

    /// <summary>A column of a LookUpEdit's drop-down list.</summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) : this(fieldName, fieldName, 0) { }
        public LookUpColumnInfo(string fieldName, string caption) : this(fieldName, caption, 0) { }
        public LookUpColumnInfo(string fieldName, string caption, int width) { FieldName = fieldName; Caption = caption; Width = width; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
    }
    public class LookUpColumnInfoCollection : NotifyingCollection<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] items) => base.AddRange(items);
        public LookUpColumnInfo this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}

namespace DevExpress.StubSupport
{
    /// <summary>A list that tells its owner when it changes.</summary>
    public class NotifyingCollection<T> : System.Collections.ObjectModel.Collection<T>
    {
        public event EventHandler CollectionChanged;
        int updating;
        protected void RaiseChanged() { if (updating == 0) CollectionChanged?.Invoke(this, EventArgs.Empty); }
        public void BeginUpdate() => updating++;
        public void EndUpdate() { if (--updating <= 0) { updating = 0; RaiseChanged(); } }
        public void AddRange(IEnumerable<T> items) { BeginUpdate(); foreach (var i in items) Add(i); EndUpdate(); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); RaiseChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); RaiseChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); RaiseChanged(); }
        protected override void ClearItems() { base.ClearItems(); RaiseChanged(); }
    }
}
