// Stands in for DevExpress's DevExpress.Utils, DevExpress.Utils.Svg, DevExpress.LookAndFeel and
// DevExpress.Data types of the same names (appearance settings, tool tips, SVG images, selection events).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Imitates DevExpress appearance, tool tip, SVG image, look-and-feel and selection types on
    /// top of plain WinForms: appearance changes reach a control only through Changed once Bind has
    /// hooked it, tool tips are plain ToolTip text chosen by GetActiveObjectInfo handlers, and SVG
    /// text is kept but never parsed.
    /// </summary>
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }

    /// <summary>Which appearance values are in use; setting a value on AppearanceObject turns its flag on.</summary>
    public class AppearanceOptions
    {
        internal Action Changed;
        bool useFont, useForeColor, useBackColor, useBorderColor, useTextOptions;
        public bool UseFont { get => useFont; set { useFont = value; Changed?.Invoke(); } }
        public bool UseForeColor { get => useForeColor; set { useForeColor = value; Changed?.Invoke(); } }
        public bool UseBackColor { get => useBackColor; set { useBackColor = value; Changed?.Invoke(); } }
        public bool UseBorderColor { get => useBorderColor; set { useBorderColor = value; Changed?.Invoke(); } }
        public bool UseTextOptions { get => useTextOptions; set { useTextOptions = value; Changed?.Invoke(); } }
    }

    public class TextOptions
    {
        internal Action Changed;
        HorzAlignment h; VertAlignment v; WordWrap w;
        public HorzAlignment HAlignment { get => h; set { h = value; Changed?.Invoke(); } }
        public VertAlignment VAlignment { get => v; set { v = value; Changed?.Invoke(); } }
        public WordWrap WordWrap { get => w; set { w = value; Changed?.Invoke(); } }

        public ContentAlignment ToContentAlignment()
        {
            int col = h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : 0;
            int row = v == VertAlignment.Center ? 1 : v == VertAlignment.Bottom ? 2 : 0;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
        public DataGridViewContentAlignment ToGridAlignment() => (DataGridViewContentAlignment)(int)ToContentAlignment();
    }

    /// <summary>Font and colours of a control or of a part of it; the owner listens to Changed and applies them.</summary>
    public class AppearanceObject
    {
        Font font; Color foreColor, backColor, borderColor;
        public event EventHandler Changed;
        public AppearanceObject()
        {
            Options = new AppearanceOptions { Changed = OnChanged };
            TextOptions = new TextOptions { Changed = () => { Options.UseTextOptions = true; } };
        }
        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }
        public Font Font { get => font; set { font = value; Options.UseFont = value != null; } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = !value.IsEmpty; } }
        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = !value.IsEmpty; } }
        public Color BorderColor { get => borderColor; set { borderColor = value; Options.UseBorderColor = !value.IsEmpty; } }
        public Font GetFont() => font ?? Control.DefaultFont;

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            // This stub draws with only the font and the fore colour, ignoring TextOptions
            // alignment and wrapping and BackColor, unlike DevExpress, whose DrawString lays the
            // text out by the appearance's text options.
            using (var brush = new SolidBrush(Options.UseForeColor ? ForeColor : SystemColors.ControlText))
                cache.Graphics.DrawString(text ?? "", GetFont(), brush, bounds);
        }

        /// <summary>Applies the used values to a control.</summary>
        public void ApplyTo(Control c)
        {
            if (c == null) return;
            if (Options.UseFont && Font != null) c.Font = Font;
            if (Options.UseForeColor) c.ForeColor = ForeColor;
            if (Options.UseBackColor && !BackColor.IsEmpty)
            {
                // A control that can't be see-through shows its parent's colour instead.
                try { c.BackColor = BackColor; }
                catch (ArgumentException) { c.BackColor = c.Parent?.BackColor ?? SystemColors.Control; }
            }
        }
        internal void Bind(Control c) { Changed += (s, e) => ApplyTo(c); }
    }

    /// <summary>Graphics wrapper used in custom-draw events.</summary>
    public class GraphicsCache
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public Graphics Graphics { get; }
    }

    /// <summary>A named collection of SVG images (ImageCollection-like).</summary>
    public class SvgImageCollection : Component, IEnumerable<Svg.SvgImage>, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        readonly List<KeyValuePair<string, Svg.SvgImage>> items = new List<KeyValuePair<string, Svg.SvgImage>>();
        public SvgImageCollection() { }
        public SvgImageCollection(IContainer container) { container?.Add(this); }
        public void Add(string key, Svg.SvgImage image) => items.Add(new KeyValuePair<string, Svg.SvgImage>(key, image));
        /// <summary>A DevExpress built-in image by its "image://svgimages/..." name: drawn as the placeholder.</summary>
        public void Add(string key, string imageUri) => Add(key, new Svg.SvgImage { Source = imageUri });
        public IEnumerable<string> Keys => items.Select(x => x.Key);
        public int Count => items.Count;
        public Svg.SvgImage this[int index] => items[index].Value;
        public Svg.SvgImage this[string key] => items.FirstOrDefault(x => x.Key == key).Value;
        public Size ImageSize { get; set; } = new Size(16, 16);
        /// <summary>The images as bitmaps, for a WinForms ImageList.</summary>
        public ImageList ToImageList()
        {
            var list = new ImageList { ImageSize = ImageSize };
            foreach (var kv in items) list.Images.Add(kv.Key ?? "", kv.Value?.Render(ImageSize) ?? new Bitmap(ImageSize.Width, ImageSize.Height));
            return list;
        }
        public IEnumerator<Svg.SvgImage> GetEnumerator() => items.Select(x => x.Value).GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ToolTipItem { public string Text { get; set; } public int LeftIndent { get; set; } }
    public class ToolTipTitleItem : ToolTipItem { }
    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
        public override string ToString() => string.Join(Environment.NewLine, Items.Select(i => i.Text).Where(t => !string.IsNullOrEmpty(t)));
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public object Object { get; set; }
        public string Text { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point position) { SelectedControl = control; ControlMousePosition = position; }
        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Asks its GetActiveObjectInfo handlers what tip to show for the point under the mouse and shows it with a ToolTip.</summary>
    public class ToolTipController : Component
    {
        readonly ToolTip tip = new ToolTip();
        readonly HashSet<Control> attached = new HashSet<Control>();
        object lastObject;
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
        /// <summary>
        /// ToolTipType is stored but never read in this stub, so every tip shows as plain ToolTip
        /// text, unlike DevExpress, which draws SuperTip and Flyout tips in their own styles.
        /// </summary>
        public ToolTipType ToolTipType { get; set; }
        /// <summary>How long (ms) a tip stays up.</summary>
        public int AutoPopDelay { get => tip.AutoPopDelay; set => tip.AutoPopDelay = value; }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        /// <summary>Called by controls that use this controller.</summary>
        public void Attach(Control c)
        {
            if (c == null || !attached.Add(c)) return;
            c.MouseMove += (s, e) =>
            {
                var args = new ToolTipControllerGetActiveObjectInfoEventArgs(c, e.Location);
                GetActiveObjectInfo?.Invoke(this, args);
                if (args.Info == null) { if (lastObject != null) { tip.Hide(c); lastObject = null; } return; }
                if (Equals(args.Info.Object, lastObject)) return;
                lastObject = args.Info.Object;
                tip.Show(args.Info.Text, c, e.X + 12, e.Y + 16);
            };
            c.MouseLeave += (s, e) => { tip.Hide(c); lastObject = null; };
        }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
    }
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    /// <summary>Image options of an item: bitmap, large bitmap or SVG image.</summary>
    public class ImageOptions
    {
        internal Action Changed;
        Image image, largeImage; Svg.SvgImage svg;
        public Image Image { get => image; set { image = value; Changed?.Invoke(); } }
        public Image LargeImage { get => largeImage; set { largeImage = value; Changed?.Invoke(); } }
        public Svg.SvgImage SvgImage { get => svg; set { svg = value; Changed?.Invoke(); } }
        public Size SvgImageSize { get; set; } = new Size(16, 16);
        /// <summary>The image to show: the bitmap, else the SVG rendered as a placeholder bitmap.</summary>
        public Image GetImage() => Image ?? LargeImage ?? SvgImage?.Render(SvgImageSize);
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>An SVG image kept as its text; drawn as a plain placeholder bitmap (no SVG renderer here).</summary>
    [Serializable]
    public class SvgImage
    {
        public SvgImage() { }
        public SvgImage(Stream stream) { using (var r = new StreamReader(stream)) Source = r.ReadToEnd(); }
        public string Source { get; set; }
        public static SvgImage FromStream(Stream stream) => new SvgImage(stream);
        public static SvgImage FromFile(string path) { using (var s = File.OpenRead(path)) return new SvgImage(s); }
        public Bitmap Render(Size size)
        {
            var bmp = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (var g = Graphics.FromImage(bmp)) { g.Clear(Color.Transparent); g.DrawRectangle(Pens.Gray, 1, 1, bmp.Width - 3, bmp.Height - 3); }
            return bmp;
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }
    public class UserLookAndFeel
    {
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public string SkinName { get; set; }
        /// <summary>
        /// This stub only stores the name, unlike DevExpress, where SetSkinStyle also applies the
        /// skin to controls that use the default look and feel.
        /// </summary>
        public void SetSkinStyle(string skinName) { SkinName = skinName; }
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(System.ComponentModel.CollectionChangeAction.Refresh, -1) { }
        public SelectionChangedEventArgs(System.ComponentModel.CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public System.ComponentModel.CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.Utils.Extensions
{
    /// <summary>The collection helpers 006 calls: ForEach over a sequence, Remove by a condition.</summary>
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source.ToList()) action(item);
        }

        /// <summary>Removes every item the condition holds for.</summary>
        public static void Remove<T>(this IList<T> list, Func<T, bool> condition)
        {
            for (int i = list.Count - 1; i >= 0; i--) if (condition(list[i])) list.RemoveAt(i);
        }
    }
}
