// Stands in for DevExpress's DevExpress.Utils.Menu types of the same names (context-menu items),
// shown through a Windows Forms ContextMenuStrip.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) { Caption = caption; if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public event EventHandler Click;
        public virtual void OnClick() => Click?.Invoke(this, EventArgs.Empty);

        /// <summary>The Windows Forms item that shows this one.</summary>
        public virtual ToolStripItem ToToolStripItem()
        {
            var t = new ToolStripMenuItem(Caption, Image ?? ImageOptions.GetImage()) { Enabled = Enabled, Visible = Visible, Tag = this };
            t.Click += (s, e) => OnClick();
            return t;
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption, null, image)
        { Checked = check; if (checkedChanged != null) CheckedChanged += checkedChanged; }
        public bool Checked { get; set; }
        public event EventHandler CheckedChanged;
        /// <summary>Clicking toggles Checked and raises CheckedChanged, then Click.</summary>
        public override void OnClick() { Checked = !Checked; CheckedChanged?.Invoke(this, EventArgs.Empty); base.OnClick(); }
        public override ToolStripItem ToToolStripItem()
        {
            var t = (ToolStripMenuItem)base.ToToolStripItem();
            t.Checked = Checked;
            return t;
        }
    }

    public class DXMenuItemCollection : Collection<DXMenuItem> { }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
        public override ToolStripItem ToToolStripItem()
        {
            var t = (ToolStripMenuItem)base.ToToolStripItem();
            AddItems(t.DropDownItems, Items);
            return t;
        }
        internal static void AddItems(ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (var i in items)
            {
                if (i.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(i.ToToolStripItem());
            }
        }
    }

    /// <summary>A pop-up menu; ShowPopup shows it as a ContextMenuStrip.</summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        public void ShowPopup(Control control, Point location)
        {
            if (Items.Count == 0) return;
            var strip = new ContextMenuStrip();
            AddItems(strip.Items, Items);
            strip.Closed += (s, e) => control.BeginInvoke((Action)strip.Dispose);
            strip.Show(control, location);
        }
    }
}
