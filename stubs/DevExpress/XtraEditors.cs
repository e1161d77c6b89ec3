// Stands in for DevExpress's DevExpress.XtraEditors controls of the same names. Each derives from the
// nearest Windows Forms control, or wraps one (the editors: TextBox, ComboBox, CheckBox, RadioButtons,
// PictureBox, ProgressBar) and exposes EditValue and the Properties object the code sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.StubSupport;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.StubSupport
{
    /// <summary>One shared WinForms ToolTip for the ToolTip properties of the stand-in controls.</summary>
    public static class Tips
    {
        static ToolTip tip;
        static readonly Dictionary<Control, string> texts = new Dictionary<Control, string>();
        public static string Get(Control c) => texts.TryGetValue(c, out var t) ? t : "";
        public static void Set(Control c, string text)
        {
            texts[c] = text ?? "";
            if (tip == null) tip = new ToolTip();
            tip.SetToolTip(c, text);
            foreach (Control child in c.Controls) tip.SetToolTip(child, text);
        }
        public static string StripHtml(string s) => s == null ? null : Regex.Replace(s, "<[^>]*>", "");
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum RadioGroupItemsLayout { Default, Columns, Flow }
    public enum FindMode { Default, Always, FindClick }
    public enum FormBorderEffect { Default, None, Shadow, Glow }
    public enum FormShowMode { Default, AfterInitialization }
    public enum ShowButtonMode { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    /// <summary>Something that gives editors a common look (a LayoutControl is one).</summary>
    public interface IStyleController { AppearanceObject Appearance { get; } }

    public class StyleController : Component, IStyleController
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class ErrorImageOptions { public ErrorIconAlignment Alignment { get; set; } = ErrorIconAlignment.MiddleRight; }

    /// <summary>Base of the editors: a Control that hosts one Windows Forms control and keeps an EditValue.</summary>
    [DefaultEvent("EditValueChanged")]
    public class BaseEdit : Control, ISupportInitialize
    {
        readonly RepositoryItem properties;
        protected Control Inner;
        object editValue;
        protected bool Syncing;
        string errorText;
        ErrorProvider errorProvider;

        public BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            Size = new Size(100, 20);
            Inner = CreateInner();
            if (Inner != null)
            {
                Inner.Dock = DockStyle.Fill;
                Controls.Add(Inner);
                Inner.KeyPress += (s, e) => OnKeyPress(e);
                Inner.KeyDown += (s, e) => OnKeyDown(e);
                Inner.KeyUp += (s, e) => OnKeyUp(e);
                Inner.Click += (s, e) => OnClick(e);
                Inner.DoubleClick += (s, e) => OnDoubleClick(e);
                Inner.MouseUp += (s, e) => OnMouseUp(e);
                Inner.MouseDown += (s, e) => OnMouseDown(e);
                Inner.GotFocus += (s, e) => OnGotFocus(e);
                Inner.LostFocus += (s, e) => OnLostFocus(e);
            }
            properties.Appearance.Changed += (s, e) => properties.Appearance.ApplyTo(this);
        }

        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
        protected virtual Control CreateInner() => null;
        /// <summary>Keeps the inner control filling the editor even when Mono skips the docking pass (a size set while the form's layout is suspended).</summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Inner != null && Inner.Dock == DockStyle.Fill && Inner.Size != ClientSize) Inner.Size = ClientSize;
        }
        public RepositoryItem Properties => properties;

        /// <summary>The value the editor holds; setting it updates what the inner control shows.</summary>
        [Bindable(true)]
        public virtual object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                if (!properties.RaiseEditValueChanging(this, editValue, value)) { ShowValue(); return; }
                editValue = value;
                if (!Syncing) ShowValue();
                OnEditValueChanged();
            }
        }
        public object OldEditValue { get; private set; }

        /// <summary>Called by a subclass when the user changed the inner control.</summary>
        protected void SetValueFromInner(object value)
        {
            Syncing = true;
            try { OldEditValue = editValue; EditValue = value; } finally { Syncing = false; }
        }
        protected virtual void ShowValue() { }
        protected virtual void OnEditValueChanged()
        {
            properties.RaiseEditValueChanged(this);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging { add => properties.EditValueChanging += value; remove => properties.EditValueChanging -= value; }
        public event CustomDisplayTextEventHandler CustomDisplayText { add => properties.CustomDisplayText += value; remove => properties.CustomDisplayText -= value; }

        /// <summary>Applies the Properties settings to the inner control.</summary>
        protected internal virtual void OnPropertiesChanged()
        {
            properties.Appearance.ApplyTo(this);
            // If the inner control is not a text box, ReadOnly here disables it, so it greys out
            // and cannot take focus. DevExpress keeps read-only editors enabled and focusable.
            // Clearing ReadOnly later does not re-enable it here.
            if (Inner is TextBoxBase tb) tb.ReadOnly = properties.ReadOnly;
            else if (Inner != null && properties.ReadOnly) Inner.Enabled = false;
        }

        public bool ReadOnly { get => properties.ReadOnly; set => properties.ReadOnly = value; }
        public string ToolTip { get => Tips.Get(this); set => Tips.Set(this, value); }
        /// <summary>
        /// Only stored in this stub. DevExpress shows it as a bold title above the ToolTip text,
        /// but here the tooltip shows the ToolTip text alone.
        /// </summary>
        public string ToolTipTitle { get; set; }
        /// <summary>
        /// Only stored in this stub. The editor never takes its appearance from the style
        /// controller, unlike DevExpress editors, which do.
        /// </summary>
        public IStyleController StyleController { get; set; }
        public object MenuManager { get; set; }
        public UserLookAndFeel LookAndFeel => properties.LookAndFeel;
        public BorderStyles BorderStyle { get => properties.BorderStyle; set => properties.BorderStyle = value; }
        /// <summary>
        /// Nothing in this stub ever sets this, so it stays false after the user edits. DevExpress
        /// sets it to true when the user changes the value.
        /// </summary>
        public bool IsModified { get; set; }
        /// <summary>Runs the Validating handlers (as leaving the editor does); false when one cancels.</summary>
        public bool DoValidate()
        {
            var e = new CancelEventArgs();
            OnValidating(e);
            if (!e.Cancel) OnValidated(EventArgs.Empty);
            return !e.Cancel;
        }
        public bool AutoSizeInLayoutControl { get; set; }
        public ErrorImageOptions ErrorImageOptions { get; } = new ErrorImageOptions();

        /// <summary>Shows an error icon beside the editor while the text is not empty.</summary>
        public string ErrorText
        {
            get => errorText;
            set
            {
                errorText = value;
                // This stub uses a Windows Forms ErrorProvider, which draws its icon next to the
                // control. DevExpress draws the error icon inside the editor's own box.
                if (errorProvider == null) { if (string.IsNullOrEmpty(value)) return; errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink }; }
                errorProvider.SetIconAlignment(this, ErrorImageOptions.Alignment);
                errorProvider.SetError(this, value ?? "");
            }
        }

        public override string Text { get => Inner != null ? Inner.Text : base.Text; set { if (Inner != null) Inner.Text = value; else base.Text = value; } }
        public virtual void SelectAll() { (Inner as TextBoxBase)?.SelectAll(); }
        public virtual void Reset() => EditValue = null;
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (Inner != null && !Inner.Focused && Inner.CanFocus) Inner.Focus(); }
        public void BeginInit() => properties.BeginInit();
        public void EndInit() => properties.EndInit();
        protected override void Dispose(bool disposing) { if (disposing) errorProvider?.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A text box (TextBox inside) whose EditValue is its text.</summary>
    public class TextEdit : BaseEdit
    {
        bool showingDisplayText;
        public TextEdit()
        {
            Inner.TextChanged += (s, e) => { if (!showingDisplayText && !Syncing) { SetValueFromInner(Inner.Text); OnTextChanged(EventArgs.Empty); } };
            Inner.Enter += (s, e) => HideDisplayText();
            Inner.Leave += (s, e) => ShowDisplayText();
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        protected override Control CreateInner() => new TextBox();
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        protected TextBox TextBox => Inner as TextBox;

        public override string Text
        {
            get => showingDisplayText ? EditValue?.ToString() ?? "" : Inner.Text;
            set { HideDisplayText(); if (Inner.Text != (value ?? "")) Inner.Text = value; else if (!Equals(EditValue, value)) SetValueFromInner(value); ShowDisplayText(); }
        }

        protected override void ShowValue()
        {
            HideDisplayText();
            Syncing = true;
            try { Inner.Text = FormatValue(EditValue); } finally { Syncing = false; }
            OnTextChanged(EventArgs.Empty);
            ShowDisplayText();
        }
        protected virtual string FormatValue(object value) => value?.ToString() ?? "";

        /// <summary>While the editor is not focused, CustomDisplayText handlers may replace the shown text.</summary>
        void ShowDisplayText()
        {
            if (!Properties.HasCustomDisplayText || Inner.Focused) return;
            var shown = Properties.GetDisplayText(this, EditValue, FormatValue(EditValue));
            if (shown == Inner.Text) return;
            showingDisplayText = true;
            Inner.Text = shown;
        }
        void HideDisplayText()
        {
            if (!showingDisplayText) return;
            Syncing = true;
            try { Inner.Text = FormatValue(EditValue); } finally { Syncing = false; showingDisplayText = false; }
        }
        protected override void OnCreateControl() { base.OnCreateControl(); ShowDisplayText(); }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (TextBox is TextBox tb)
            {
                tb.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
                tb.PasswordChar = Properties.PasswordChar;
                tb.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
                tb.CharacterCasing = Properties.CharacterCasing;
            }
        }
        public int SelectionStart { get => TextBox?.SelectionStart ?? 0; set { if (TextBox != null) TextBox.SelectionStart = value; } }
        public int SelectionLength { get => TextBox?.SelectionLength ?? 0; set { if (TextBox != null) TextBox.SelectionLength = value; } }
        public string SelectedText { get => TextBox?.SelectedText ?? ""; set { if (TextBox != null) TextBox.SelectedText = value; } }
    }

    /// <summary>A text box with buttons at its right.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        public ButtonEdit()
        {
            Controls.Add(buttonPanel);
            Inner.BringToFront();
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (buttonPanel == null) return;
            buttonPanel.Controls.Clear();
            foreach (var b in ButtonsToShow())
            {
                var btn = new Button { Text = b.Glyph, Width = 22, Height = Math.Max(18, Height), Margin = Padding.Empty, Enabled = b.Enabled, Visible = b.Visible, FlatStyle = FlatStyle.Flat, TabStop = false };
                var button = b;
                btn.Click += (s, e) => { OnEditorButtonClick(button); OnClick(e); };
                buttonPanel.Controls.Add(btn);
            }
            if (TextBox != null)
            {
                bool hide = Properties.TextEditStyle == TextEditStyles.HideTextEditor;
                TextBox.Visible = !hide;
                TextBox.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle == TextEditStyles.DisableTextEditor;
                buttonPanel.Dock = hide ? DockStyle.Fill : DockStyle.Right;
            }
        }
        protected virtual IEnumerable<EditorButton> ButtonsToShow() => Properties.Buttons;
        protected virtual void OnEditorButtonClick(EditorButton b) => Properties.RaiseButtonClick(this, b);
        /// <summary>A click anywhere on the editor, on a button too, raises Click and Properties.Click.</summary>
        protected override void OnClick(EventArgs e) { base.OnClick(e); Properties.RaiseClick(this); }
        public void PerformClick(EditorButton button) => OnEditorButtonClick(button);
    }

    /// <summary>A drop-down list (ComboBox inside) of Properties.Items; EditValue is the selected item or typed text.</summary>
    public class ComboBoxEdit : ButtonEdit
    {
        public ComboBoxEdit()
        {
            Combo.SelectedIndexChanged += (s, e) =>
            {
                if (Syncing) return;
                SetValueFromInner(Combo.SelectedIndex >= 0 ? Properties.Items[Combo.SelectedIndex] : (object)Combo.Text);
                OnSelectedIndexChanged();
            };
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();
        protected override Control CreateInner() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        protected ComboBox Combo => (ComboBox)Inner;
        protected override IEnumerable<EditorButton> ButtonsToShow() => Properties.Buttons.Where(b => b.Kind != ButtonPredefines.Combo && b.Kind != ButtonPredefines.DropDown);

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        void OnSelectedIndexChanged()
        {
            Properties.RaiseSelectedIndexChanged(this);
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public int SelectedIndex
        {
            get => Properties.Items.IndexOf(EditValue);
            set { var old = SelectedIndex; EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; if (old != SelectedIndex) OnSelectedIndexChanged(); }
        }
        public object SelectedItem
        {
            get => SelectedIndex >= 0 ? Properties.Items[SelectedIndex] : null;
            set { var old = SelectedIndex; EditValue = value; if (old != SelectedIndex) OnSelectedIndexChanged(); }
        }

        protected override void ShowValue()
        {
            Syncing = true;
            try
            {
                int i = Properties.Items.IndexOf(EditValue);
                Combo.SelectedIndex = i;
                if (i < 0) Combo.Text = EditValue?.ToString() ?? "";
            }
            finally { Syncing = false; }
        }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Inner == null) return;
            Syncing = true;
            try
            {
                Combo.BeginUpdate();
                Combo.Items.Clear();
                foreach (var item in Properties.Items) Combo.Items.Add(item ?? "");
                Combo.EndUpdate();
                Combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
                bool noTyping = Properties.TextEditStyle != TextEditStyles.Standard || Properties.ReadOnly;
                Combo.DropDownStyle = noTyping ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                Combo.Enabled = !Properties.ReadOnly;
            }
            finally { Syncing = false; }
            ShowValue();
        }
        public void ShowPopup() => Combo.DroppedDown = true;
        public void ClosePopup() => Combo.DroppedDown = false;
    }

    /// <summary>A drop-down list over Properties.DataSource; EditValue is the ValueMember of the chosen row.</summary>
    public class LookUpEdit : ButtonEdit
    {
        readonly List<object> rows = new List<object>();
        public LookUpEdit()
        {
            Combo.SelectedIndexChanged += (s, e) => { if (!Syncing) SetValueFromInner(Combo.SelectedIndex >= 0 ? Members.Get(rows[Combo.SelectedIndex], Properties.ValueMember) : null); };
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();
        protected override Control CreateInner() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
        ComboBox Combo => (ComboBox)Inner;
        protected override IEnumerable<EditorButton> ButtonsToShow() => Properties.Buttons.Where(b => b.Kind != ButtonPredefines.Combo && b.Kind != ButtonPredefines.DropDown);

        /// <summary>Index of the selected row in the data source, -1 when none.</summary>
        public int ItemIndex
        {
            get => IndexOfValue(EditValue);
            set => EditValue = value >= 0 && value < rows.Count ? Members.Get(rows[value], Properties.ValueMember) : null;
        }
        int IndexOfValue(object v) { for (int i = 0; i < rows.Count; i++) if (ValuesEqual(Members.Get(rows[i], Properties.ValueMember), v)) return i; return -1; }
        static bool ValuesEqual(object a, object b) => Equals(a, b) || (a != null && b != null && a.ToString() == b.ToString());
        public object GetSelectedDataRow() => ItemIndex >= 0 ? rows[ItemIndex] : null;
        public object GetColumnValue(string fieldName) => Members.Get(GetSelectedDataRow(), fieldName);
        public string GetDisplayText(object value) { int i = IndexOfValue(value); return i >= 0 ? Members.Get(rows[i], Properties.DisplayMember)?.ToString() : Properties.NullText; }

        protected override void ShowValue()
        {
            Syncing = true;
            try { Combo.SelectedIndex = IndexOfValue(EditValue); } finally { Syncing = false; }
        }
        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Inner == null) return;
            rows.Clear();
            if (Properties.DataSource is IEnumerable e && !(Properties.DataSource is string))
                foreach (var r in (Properties.DataSource is IListSource ls ? ls.GetList() : e)) rows.Add(r);
            Syncing = true;
            try
            {
                Combo.BeginUpdate();
                Combo.Items.Clear();
                var shownColumns = Properties.Columns.Where(c => c.Visible).ToList();
                foreach (var r in rows)
                {
                    // With more than one visible column, the stub joins the column values into one
                    // line of text per row, separated by two spaces. DevExpress shows the columns
                    // as a grid with headers in the drop-down.
                    var text = shownColumns.Count > 1 ? string.Join("  ", shownColumns.Select(c => Members.Get(r, c.FieldName)))
                        : Members.Get(r, !string.IsNullOrEmpty(Properties.DisplayMember) ? Properties.DisplayMember : shownColumns.FirstOrDefault()?.FieldName)?.ToString();
                    Combo.Items.Add(text ?? "");
                }
                Combo.EndUpdate();
                Combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            }
            finally { Syncing = false; }
            ShowValue();
        }
    }

    /// <summary>A box with a drop-down checked list; EditValue is the checked values joined by SeparatorChar.</summary>
    public class CheckedComboBoxEdit : ButtonEdit
    {
        ToolStripDropDown dropDown;
        CheckedListBox list;
        public CheckedComboBoxEdit()
        {
            Properties.Items.StateChanged = i => UpdateValueFromItems();
            Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            Inner.Click += (s, e) => ShowPopup();
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckedComboBoxEdit();
        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;
        protected override IEnumerable<EditorButton> ButtonsToShow() => Properties.Buttons.Count == 0 ? new[] { new EditorButton(ButtonPredefines.Combo) } : Properties.Buttons;
        protected override void OnEditorButtonClick(EditorButton b) { if (b.Kind == ButtonPredefines.Combo || b.Kind == ButtonPredefines.DropDown) ShowPopup(); else base.OnEditorButtonClick(b); }

        string Separator => Properties.SeparatorChar + " ";
        bool showingItems;
        /// <summary>An item's CheckState set by the user or the program (also inside an EditValueChanged handler) makes the EditValue.</summary>
        void UpdateValueFromItems()
        {
            if (showingItems) return;
            var values = Properties.Items.GetCheckedValues();
            SetValueFromInner(values.Count == 0 ? null : string.Join(Separator, values));
            ShowValue();
        }
        protected override string FormatValue(object value)
            => string.Join(Separator, Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.ToString()));
        protected override void ShowValue()
        {
            // Check the items named in EditValue, then show their texts and ticks.
            Syncing = showingItems = true;
            try
            {
                var parts = new HashSet<string>((EditValue?.ToString() ?? "").Split(Properties.SeparatorChar).Select(p => p.Trim()).Where(p => p.Length > 0));
                foreach (var item in Properties.Items) item.CheckState = parts.Contains(item.Value?.ToString() ?? "") ? CheckState.Checked : CheckState.Unchecked;
                Inner.Text = FormatValue(EditValue);
                for (int i = 0; list != null && i < list.Items.Count && i < Properties.Items.Count; i++)
                    if (list.GetItemCheckState(i) != Properties.Items[i].CheckState) list.SetItemCheckState(i, Properties.Items[i].CheckState);
            }
            finally { Syncing = showingItems = false; }
        }
        public void SetEditValue(object value) => EditValue = value;
        public void CheckAll() { foreach (var i in Properties.Items) i.CheckState = CheckState.Checked; }
        public void ShowPopup()
        {
            if (list == null)
            {
                list = new CheckedListBox { CheckOnClick = true, BorderStyle = System.Windows.Forms.BorderStyle.None };
                list.ItemCheck += (s, e) => BeginInvoke((Action)(() => { if (e.Index < Properties.Items.Count) Properties.Items[e.Index].CheckState = list.GetItemCheckState(e.Index); }));
                dropDown = new ToolStripDropDown { Padding = Padding.Empty };
                dropDown.Items.Add(new ToolStripControlHost(list) { Margin = Padding.Empty, Padding = Padding.Empty });
            }
            list.Items.Clear();
            foreach (var item in Properties.GetItems()) list.Items.Add(item, item.CheckState == CheckState.Checked);
            list.Font = Font; // the editor's font, set before the size (the drop-down's own font would come with its first show)
            list.Size = new Size(Math.Max(Width, 120), Math.Min(Math.Max(1, Properties.Items.Count), Properties.DropDownRows) * list.ItemHeight + 6);
            dropDown.Show(this, new Point(0, Height));
        }
        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Inner != null) ShowValue();
            BindWhenShown();
        }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); BindWhenShown(); }
        /// <summary>A data source bound to a shown box makes its items on the next pass of the message loop, as the box draws.</summary>
        void BindWhenShown() { if (Properties.BindPending && IsHandleCreated) BeginInvoke((Action)(() => Properties.GetItems())); }
    }

    public class MemoEdit : TextEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();
        protected override Control CreateInner() => new TextBox { Multiline = true, AutoSize = false, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (TextBox != null) { TextBox.ScrollBars = Properties.ScrollBars; TextBox.WordWrap = Properties.WordWrap; }
        }
        public string[] Lines { get => TextBox.Lines; set => TextBox.Lines = value; }
    }

    /// <summary>A check box (CheckBox inside); EditValue is ValueChecked/ValueUnchecked.</summary>
    public class CheckEdit : BaseEdit
    {
        public CheckEdit()
        {
            Box.CheckedChanged += (s, e) =>
            {
                if (Syncing) return;
                SetValueFromInner(Box.Checked ? Properties.ValueChecked : Properties.ValueUnchecked);
                CheckedChanged?.Invoke(this, EventArgs.Empty);
                CheckStateChanged?.Invoke(this, EventArgs.Empty);
            };
            EditValue = Properties.ValueUnchecked;
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        protected override Control CreateInner() => new CheckBox();
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        CheckBox Box => (CheckBox)Inner;
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public bool Checked
        {
            get => Equals(EditValue, Properties.ValueChecked) || (EditValue is bool b && b);
            set { if (Checked == value) return; EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; CheckedChanged?.Invoke(this, EventArgs.Empty); CheckStateChanged?.Invoke(this, EventArgs.Empty); }
        }
        /// <summary>
        /// Only Checked and Unchecked exist here, and Indeterminate is stored as unchecked.
        /// DevExpress CheckEdit has a third, grayed state with its own ValueGrayed.
        /// </summary>
        public CheckState CheckState { get => Checked ? CheckState.Checked : CheckState.Unchecked; set => Checked = value == CheckState.Checked; }
        protected override void ShowValue() { Syncing = true; try { Box.Checked = Checked; } finally { Syncing = false; } }
        public override string Text { get => Properties.Caption ?? ""; set => Properties.Caption = value; }
        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Inner == null) return;
            Box.Text = Properties.Caption ?? "";
            Box.AutoCheck = !Properties.ReadOnly;
            Box.Enabled = Properties.Enabled;
        }
    }

    /// <summary>A set of radio buttons for Properties.Items; EditValue is the chosen item's Value.</summary>
    public class RadioGroup : BaseEdit
    {
        readonly List<RadioButton> buttons = new List<RadioButton>();
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRadioGroup();
        protected override Control CreateInner() => new TableLayoutPanel { AutoScroll = true };
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;
        public event EventHandler SelectedIndexChanged;

        // The chosen index is kept apart from EditValue, since items may share a value (all null).
        int index = -1;
        public int SelectedIndex
        {
            get => index >= 0 && index < Properties.Items.Count && Equals(Properties.Items[index].Value, EditValue) ? index : Properties.Items.GetItemIndexByValue(EditValue);
            set => Select(value >= 0 && value < Properties.Items.Count ? value : -1, v => EditValue = v);
        }
        void Select(int i, Action<object> setValue)
        {
            var old = SelectedIndex;
            index = i;
            var value = i >= 0 ? Properties.Items[i].Value : null;
            if (!Equals(value, EditValue)) setValue(value);
            else if (old != SelectedIndex) { ShowValue(); SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
        }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
        protected override void ShowValue()
        {
            Syncing = true;
            try { int sel = SelectedIndex; for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == sel; } finally { Syncing = false; }
        }
        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Inner == null) return;
            // Flow: each item as wide as its text, wrapping onto the next line when it does not fit; else a grid of Columns.
            bool flow = Properties.ItemsLayout == RadioGroupItemsLayout.Flow;
            if (flow != Inner is FlowLayoutPanel)
            {
                Controls.Remove(Inner);
                Inner.Dispose();
                Inner = flow ? new FlowLayoutPanel { AutoScroll = true } : (Control)new TableLayoutPanel { AutoScroll = true };
                Inner.Dock = DockStyle.Fill;
                Controls.Add(Inner);
            }
            var panel = Inner;
            var table = panel as TableLayoutPanel;
            bool share = table != null && !AutoSizeInLayoutControl;
            panel.SuspendLayout();
            panel.Controls.Clear();
            buttons.Clear();
            int n = Properties.Items.Count;
            int cols = Properties.Columns > 0 ? Properties.Columns : Math.Max(1, n);
            if (table != null)
            {
                table.ColumnCount = cols;
                table.RowCount = Math.Max(1, (n + cols - 1) / cols);
                table.ColumnStyles.Clear();
                for (int c = 0; c < cols; c++) table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / cols));
                // The rows share the editor's height, as DevExpress does, unless it is as high as its items.
                table.RowStyles.Clear();
                for (int r = 0; r < table.RowCount; r++) table.RowStyles.Add(share ? new RowStyle(SizeType.Percent, 100f / table.RowCount) : new RowStyle(SizeType.AutoSize));
            }
            for (int i = 0; i < n; i++)
            {
                var item = Properties.Items[i];
                var rb = new RadioButton { Text = item.Description ?? "", AutoSize = true, Enabled = item.Enabled && !Properties.ReadOnly, Visible = item.Visible, Tag = item };
                // Centred in its share of the height, which may hold no more than the item itself.
                if (share) { rb.Anchor = AnchorStyles.Left; rb.Margin = new Padding(rb.Margin.Left, 0, rb.Margin.Right, 0); }
                rb.CheckedChanged += (s, e) => { if (!Syncing && rb.Checked) Select(buttons.IndexOf(rb), SetValueFromInner); };
                buttons.Add(rb);
                if (table != null) table.Controls.Add(rb, i % cols, i / cols); else panel.Controls.Add(rb);
            }
            panel.ResumeLayout();
            ShowValue();
            if (AutoSizeInLayoutControl) Height = ItemsHeight(Width);
        }
        /// <summary>With AutoSizeInLayoutControl, as high as its items whatever height it is given.</summary>
        int ItemsHeight(int width) => Inner.GetPreferredSize(new Size(width, 0)).Height;
        public override Size GetPreferredSize(Size proposedSize) => AutoSizeInLayoutControl ? new Size(Width, ItemsHeight(Width)) : base.GetPreferredSize(proposedSize);
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            => base.SetBoundsCore(x, y, width, AutoSizeInLayoutControl && Inner != null ? ItemsHeight(width) : height, specified);
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); if (AutoSizeInLayoutControl) Height = ItemsHeight(Width); }
    }

    /// <summary>A picture (PictureBox inside); EditValue is an Image or its bytes.</summary>
    public class PictureEdit : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();
        protected override Control CreateInner() => new PictureBox();
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
        PictureBox Box => (PictureBox)Inner;
        public Image Image { get => Box.Image; set => EditValue = value; }
        public SvgImage SvgImage { get => Properties.InitialImageOptions.SvgImage; set => Properties.InitialImageOptions.SvgImage = value; }
        protected override void ShowValue() => Box.Image = ToImage(EditValue) ?? Properties.InitialImageOptions.GetImage();
        static Image ToImage(object v)
        {
            if (v is Image img) return img;
            if (v is byte[] bytes && bytes.Length > 0) { try { return Image.FromStream(new System.IO.MemoryStream(bytes)); } catch (ArgumentException) { return null; } }
            if (v is SvgImage svg) return svg.Render(new Size(32, 32));
            return null;
        }
        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Inner == null) return;
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Stretch: case PictureSizeMode.StretchHorizontal: case PictureSizeMode.StretchVertical: Box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                case PictureSizeMode.Zoom: case PictureSizeMode.Squeeze: Box.SizeMode = PictureBoxSizeMode.Zoom; break;
                default: Box.SizeMode = PictureBoxSizeMode.Normal; break;
            }
            if (Properties.Appearance.Options.UseBackColor) Box.BackColor = Properties.Appearance.BackColor;
            ShowValue();
        }
    }

    /// <summary>A progress bar (ProgressBar inside); EditValue is the position.</summary>
    public class ProgressBarControl : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();
        protected override Control CreateInner() => new ProgressBar();
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
        ProgressBar Bar => (ProgressBar)Inner;
        public int Position { get => Convert.ToInt32(EditValue ?? 0); set => EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        public void PerformStep() => Position += Properties.Step;
        public void Increment(int value) => Position += value;
        protected override void ShowValue() { Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, Convert.ToInt32(EditValue ?? 0))); }
        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Inner == null) return;
            Bar.Minimum = Properties.Minimum; Bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            ShowValue();
        }
    }

    public class MarqueeProgressBarControl : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMarqueeProgressBar();
        protected override Control CreateInner() => new ProgressBar { Style = ProgressBarStyle.Marquee };
        public new RepositoryItemMarqueeProgressBar Properties => (RepositoryItemMarqueeProgressBar)base.Properties;
    }

    /// <summary>A label with DevExpress-style appearance settings.</summary>
    public class LabelControl : Label
    {
        string rawText = "";
        bool allowHtml;
        LabelAutoSizeMode autoSizeMode;
        BorderStyles borderStyle;
        bool lineVisible;
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) => ApplyAppearance();
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public Utils.ImageOptions ImageOptions { get; } = new Utils.ImageOptions();
        public string ToolTip { get => Tips.Get(this); set => Tips.Set(this, value); }
        public IStyleController StyleController { get; set; }
        /// <summary>
        /// When this is true, the stub strips the HTML tags and shows the plain text. DevExpress
        /// renders the tags as formatting, such as bold, colour and links.
        /// </summary>
        public bool AllowHtmlString { get => allowHtml; set { allowHtml = value; Text = rawText; } }
        /// <summary>Raised by a click when the text is HTML (the first &lt;href=...&gt; part is the link).</summary>
        public event HyperlinkClickEventHandler HyperlinkClick;
        /// <summary>
        /// The stub raises HyperlinkClick for a click anywhere on the label. DevExpress raises it
        /// only when the link text itself is clicked.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!allowHtml || HyperlinkClick == null) return;
            var m = Regex.Match(Text ?? "", "<href\\s*=\\s*\"?([^\">]*)\"?\\s*>(.*?)</href>", RegexOptions.IgnoreCase);
            HyperlinkClick(this, new HyperlinkClickEventArgs { Link = m.Success ? m.Groups[1].Value : Tips.StripHtml(Text), Text = m.Success ? m.Groups[2].Value : Tips.StripHtml(Text), MouseArgs = e as MouseEventArgs });
        }
        public bool LineVisible { get => lineVisible; set { lineVisible = value; Invalidate(); } }
        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public LabelAutoSizeMode AutoSizeMode
        {
            get => autoSizeMode;
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; if (value == LabelAutoSizeMode.Vertical) FitHeight(); }
        }
        /// <summary>The text as set (with HTML tags when AllowHtmlString); the tags are not shown.</summary>
        public override string Text { get => rawText; set { rawText = value ?? ""; base.Text = allowHtml ? Tips.StripHtml(rawText) : rawText; if (autoSizeMode == LabelAutoSizeMode.Vertical) FitHeight(); } }
        void FitHeight() { if (Width > 0) Height = TextRenderer.MeasureText(base.Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height + Padding.Vertical; }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); }
        void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            if (Appearance.Options.UseTextOptions) TextAlign = Appearance.TextOptions.ToContentAlignment();
            if (autoSizeMode == LabelAutoSizeMode.Vertical) FitHeight();
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (!Enabled && AppearanceDisabled.Options.UseFont && AppearanceDisabled.Font != null) Font = AppearanceDisabled.Font;
            else if (Enabled) ApplyAppearance();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (lineVisible)
            {
                var w = TextRenderer.MeasureText(base.Text, Font).Width + 4;
                if (w < Width) e.Graphics.DrawLine(SystemPens.ControlDark, w, Height / 2, Width, Height / 2);
            }
        }
    }

    /// <summary>A label whose &lt;href=...&gt; parts are links; clicking raises HyperlinkClick.</summary>
    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl() { AllowHtmlString = true; Cursor = Cursors.Hand; ForeColor = Color.Blue; }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            ImageOptions.Changed = () => { Image = ImageOptions.GetImage(); if (Image != null) TextImageRelation = TextImageRelation.ImageBeforeText; };
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// The Hovered, Pressed and Disabled appearances are never applied in this stub, only
        /// Appearance is. DevExpress switches to them as the button's state changes.
        /// </summary>
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public Utils.ImageOptions ImageOptions { get; } = new Utils.ImageOptions();
        public string ToolTip { get => Tips.Get(this); set => Tips.Set(this, value); }
        public IStyleController StyleController { get; set; }
        public bool AllowFocus { get => GetStyle(ControlStyles.Selectable); set => SetStyle(ControlStyles.Selectable, value); }
        /// <summary>
        /// No look-and-feel setting is read here, so the skin and style set on it have no effect.
        /// On a DevExpress button they would change how it is drawn.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        // Mono's Button draws no caption on a button 20 px high or less; the caption is drawn here, centred, at any height.
        bool painting;
        public override string Text { get => painting ? "" : base.Text; set => base.Text = value; }
        protected override void OnPaint(PaintEventArgs e)
        {
            painting = true;
            try { base.OnPaint(e); } finally { painting = false; }
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>A panel with DevExpress border and appearance settings.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles borderStyle;
        public PanelControl() { Appearance.Changed += (s, e) => { Appearance.ApplyTo(this); Invalidate(); }; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public bool AllowTouchScroll { get; set; }
        public bool FireScrollEventOnMouseWheel { get; set; }
        public string ToolTip { get => Tips.Get(this); set => Tips.Set(this, value); }
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout();
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Appearance.Options.UseBorderColor && borderStyle != BorderStyles.NoBorder)
                using (var pen = new Pen(Appearance.BorderColor)) e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
    }

    /// <summary>A panel with a caption bar at its top.</summary>
    public class GroupControl : PanelControl
    {
        const int CaptionHeight = 22;
        bool showCaption = true;
        public GroupControl() { BorderStyle = BorderStyles.Default; Padding = new Padding(2, CaptionHeight, 2, 2); AppearanceCaption.Changed += (s, e) => Invalidate(); }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public bool ShowCaption { get => showCaption; set { showCaption = value; Padding = new Padding(2, value ? CaptionHeight : 2, 2, 2); Invalidate(); } }
        /// <summary>
        /// This is a bool in the stub and nothing reads it. In DevExpress it is an options object
        /// that holds the image shown in the caption.
        /// </summary>
        public bool CaptionImageOptions { get; set; }
        public override string Text { get => base.Text; set { base.Text = value; Invalidate(); } }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            var r = new Rectangle(0, 0, Width, CaptionHeight);
            using (var b = new SolidBrush(SystemColors.ControlLight)) e.Graphics.FillRectangle(b, r);
            TextRenderer.DrawText(e.Graphics, Text, AppearanceCaption.Font ?? Font, new Rectangle(6, 0, Width - 6, CaptionHeight), AppearanceCaption.Options.UseForeColor ? AppearanceCaption.ForeColor : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl() { AutoScroll = true; Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// Only stored in this stub. Touch scrolling and wheel scroll events are left to the
        /// underlying Panel.
        /// </summary>
        public bool AllowTouchScroll { get; set; }
        public bool FireScrollEventOnMouseWheel { get; set; }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class FormIconOptions
    {
        internal Action<FormIconOptions> Changed;
        Icon icon; Image image; SvgImage svg; bool showIcon = true;
        public Icon Icon { get => icon; set { icon = value; Changed?.Invoke(this); } }
        public Image Image { get => image; set { image = value; Changed?.Invoke(this); } }
        public SvgImage SvgImage { get => svg; set { svg = value; Changed?.Invoke(this); } }
        public bool ShowIcon { get => showIcon; set { showIcon = value; Changed?.Invoke(this); } }
    }

    /// <summary>A Form with the DevExpress icon/appearance options.</summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions.Changed = o =>
            {
                ShowIcon = o.ShowIcon;
                if (o.Icon != null) Icon = o.Icon;
                else if (o.Image is Bitmap bmp) Icon = Icon.FromHandle(bmp.GetHicon());
            };
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }
        public FormIconOptions IconOptions { get; } = new FormIconOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        /// <summary>
        /// Only stored in this stub. DevExpress draws a shadow or glow around the form based on
        /// this setting, which the stub does not do.
        /// </summary>
        public FormBorderEffect FormBorderEffect { get; set; }
        public bool ShowMdiChildCaptionInParentTitle { get; set; }
        /// <summary>AfterInitialization keeps the form transparent until its Load handlers have run.</summary>
        protected virtual FormShowMode ShowMode => FormShowMode.Default;
        protected override void OnLoad(EventArgs e)
        {
            bool hide = ShowMode == FormShowMode.AfterInitialization && Opacity >= 1;
            if (hide) Opacity = 0;
            try { base.OnLoad(e); } finally { if (hide) Opacity = 1; }
        }
    }

    /// <summary>A SplitContainer with DevExpress names for its splitter settings.</summary>
    public class SplitContainerControl : SplitContainer
    {
        public int SplitterPosition { get => SplitterDistance; set { if (value > 0) SplitterDistance = value; } }
        public bool Horizontal { get => Orientation == Orientation.Vertical; set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        public bool IsSplitterFixed { get => base.IsSplitterFixed; set => base.IsSplitterFixed = value; }
    }

    /// <summary>A horizontal line.</summary>
    public class SeparatorControl : Control, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public SeparatorControl() { Size = new Size(100, 20); SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true); }
        public Color LineColor { get; set; } = SystemColors.ControlDark;
        public int LineThickness { get; set; } = 1;
        public Orientation LineOrientation { get; set; } = Orientation.Horizontal;
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(LineColor, LineThickness))
                if (LineOrientation == Orientation.Horizontal) e.Graphics.DrawLine(pen, Padding.Left, Height / 2, Width - Padding.Right, Height / 2);
                else e.Graphics.DrawLine(pen, Width / 2, Padding.Top, Width / 2, Height - Padding.Bottom);
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public string ToolTip { get => Tips.Get(this); set => Tips.Set(this, value); }
        /// <summary>
        /// This hides ListBox.BorderStyle and is never applied, so the list keeps the Windows Forms
        /// default border. DevExpress draws the border style it is given.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        public int ItemCount => Items.Count;
        public object GetItem(int index) => index >= 0 && index < Items.Count ? Items[index] : null;
    }

    /// <summary>A CheckedListBox whose Items are CheckedListBoxItems; an item's CheckState and the box stay in step.</summary>
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        readonly CheckedListBoxItemCollection items = new CheckedListBoxItemCollection();
        string displayMember;
        bool syncing;
        ToolTipController toolTipController;
        public CheckedListBoxControl()
        {
            items.CollectionChanged += (s, e) => Rebuild();
            items.StateChanged = item => { int i = items.IndexOf(item); if (i >= 0 && i < base.Items.Count && !syncing) SetItemCheckState(i, item.CheckState); };
            ItemCheck += (s, e) => { if (e.Index < items.Count) { syncing = true; items[e.Index].CheckState = e.NewValue; syncing = false; } };
        }
        public new CheckedListBoxItemCollection Items => items;
        public new string DisplayMember { get => displayMember; set { displayMember = value; Rebuild(); } }
        public new string ValueMember { get; set; }
        public int ItemCount => items.Count;
        public object GetItem(int index) => index >= 0 && index < items.Count ? items[index] : null;
        public object GetItemValue(int index) => GetItem(index) is CheckedListBoxItem i ? i.Value : null;
        public List<object> CheckedItemsValues => items.GetCheckedValues();
        public DefaultBoolean AllowHtmlDraw { get; set; }
        /// <summary>
        /// Like AllowHtmlDraw above, this is only stored and has no effect on drawing. DevExpress
        /// applies both.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        public ToolTipController ToolTipController { get => toolTipController; set { toolTipController = value; value?.Attach(this); } }
        /// <summary>Wide enough for its longest item beside the check box.</summary>
        public override Size GetPreferredSize(Size proposedSize)
            => new Size(base.Items.Cast<object>().Select(i => TextRenderer.MeasureText(GetItemText(i), Font).Width).DefaultIfEmpty(0).Max() + 24, Height);
        void Rebuild()
        {
            syncing = true;
            BeginUpdate();
            base.Items.Clear();
            foreach (var item in items)
            {
                item.displayText = string.IsNullOrEmpty(displayMember) ? null : Members.Get(item.Value, displayMember)?.ToString();
                base.Items.Add(item, item.CheckState);
            }
            EndUpdate();
            syncing = false;
        }
    }

    /// <summary>Shows a Windows Forms MessageBox.</summary>
    public static class XtraMessageBox
    {
        /// <summary>
        /// This stub shows the Windows Forms MessageBox, not a skinned DevExpress dialog. The three
        /// settings here do nothing but strip HTML tags.
        /// </summary>
        public static bool AllowCustomLookAndFeel { get; set; }
        public static bool AllowHtmlText { get; set; }
        public static bool SmartTextWrap { get; set; }
        /// <summary>
        /// With AllowHtmlText, the stub removes the tags and shows plain text. DevExpress renders
        /// them as formatting in the message.
        /// </summary>
        static string T(string s) => AllowHtmlText ? Tips.StripHtml(s) : s;
        public static DialogResult Show(string text) => MessageBox.Show(T(text));
        public static DialogResult Show(string text, string caption) => MessageBox.Show(T(text), caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(T(text), caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(T(text), caption, buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(T(text), caption, buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, T(text));
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, T(text), caption);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, T(text), caption, buttons);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, T(text), caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(owner, T(text), caption, buttons, icon, defaultButton);
    }

    /// <summary>Wraps the Windows Forms OpenFileDialog.</summary>
    public class XtraOpenFileDialog : Component
    {
        public XtraOpenFileDialog() { }
        public XtraOpenFileDialog(IContainer container) { container?.Add(this); }
        public string FileName { get; set; } = "";
        public string[] FileNames { get; private set; } = new string[0];
        public string Filter { get; set; }
        public int FilterIndex { get; set; } = 1;
        public string Title { get; set; }
        public string InitialDirectory { get; set; }
        public bool Multiselect { get; set; }
        public bool RestoreDirectory { get; set; }
        public bool CheckFileExists { get; set; } = true;
        public DialogResult ShowDialog() => ShowDialog(null);
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var d = new OpenFileDialog { FileName = FileName, Filter = Filter, FilterIndex = FilterIndex, Title = Title, InitialDirectory = InitialDirectory, Multiselect = Multiselect, RestoreDirectory = RestoreDirectory, CheckFileExists = CheckFileExists })
            {
                var r = d.ShowDialog(owner);
                if (r == DialogResult.OK) { FileName = d.FileName; FileNames = d.FileNames; }
                return r;
            }
        }
    }

    /// <summary>Wraps the Windows Forms FolderBrowserDialog.</summary>
    public class XtraFolderBrowserDialog : Component
    {
        public XtraFolderBrowserDialog() { }
        public XtraFolderBrowserDialog(IContainer container) { container?.Add(this); }
        public string SelectedPath { get; set; } = "";
        public string Description { get; set; }
        public string Title { get; set; }
        public bool ShowNewFolderButton { get; set; } = true;
        public DialogResult ShowDialog() => ShowDialog(null);
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var d = new FolderBrowserDialog { SelectedPath = SelectedPath, Description = Description ?? Title ?? "", ShowNewFolderButton = ShowNewFolderButton })
            {
                var r = d.ShowDialog(owner);
                if (r == DialogResult.OK) SelectedPath = d.SelectedPath;
                return r;
            }
        }
    }
}
