using DevExpress.Utils.Svg;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Welrotec.PatchPublisher.Properties;

[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCode]
internal class Resources
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if (resourceMan == null)
			{
				resourceMan = new global::System.Resources.ResourceManager("Welrotec.PatchPublisher.Properties.Resources", typeof(global::Welrotec.PatchPublisher.Properties.Resources).Assembly);
			}
			return resourceMan;
		}
	}

	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	internal static global::System.Globalization.CultureInfo Culture
	{
		get
		{
			return resourceCulture;
		}
		set
		{
			resourceCulture = value;
		}
	}

	internal static SvgImage _new => (SvgImage)ResourceManager.GetObject("new", resourceCulture);
	internal static SvgImage about => (SvgImage)ResourceManager.GetObject("about", resourceCulture);

	internal static SvgImage about1 => (SvgImage)ResourceManager.GetObject("about1", resourceCulture);

	internal static SvgImage actions_add => (SvgImage)ResourceManager.GetObject("actions_add", resourceCulture);

	internal static SvgImage actions_addcircled => (SvgImage)ResourceManager.GetObject("actions_addcircled", resourceCulture);

	internal static SvgImage actions_addcircled1 => (SvgImage)ResourceManager.GetObject("actions_addcircled1", resourceCulture);

	internal static SvgImage actions_addcircled2 => (SvgImage)ResourceManager.GetObject("actions_addcircled2", resourceCulture);

	internal static SvgImage actions_edit => (SvgImage)ResourceManager.GetObject("actions_edit", resourceCulture);

	internal static SvgImage actions_edit1 => (SvgImage)ResourceManager.GetObject("actions_edit1", resourceCulture);

	internal static SvgImage actions_edit2 => (SvgImage)ResourceManager.GetObject("actions_edit2", resourceCulture);

	internal static SvgImage actions_folderopen => (SvgImage)ResourceManager.GetObject("actions_folderopen", resourceCulture);

	internal static global::System.Drawing.Icon AppIcon => (global::System.Drawing.Icon)ResourceManager.GetObject("AppIcon", resourceCulture);

	internal static global::System.Drawing.Bitmap apply_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("apply_16x16", resourceCulture);

	internal static SvgImage bo_department => (SvgImage)ResourceManager.GetObject("bo_department", resourceCulture);

	internal static SvgImage bo_project => (SvgImage)ResourceManager.GetObject("bo_project", resourceCulture);

	internal static SvgImage business_target => (SvgImage)ResourceManager.GetObject("business_target", resourceCulture);

	internal static global::System.Drawing.Bitmap cancel_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("cancel_16x16", resourceCulture);

	internal static SvgImage changeview => (SvgImage)ResourceManager.GetObject("changeview", resourceCulture);

	internal static global::System.Drawing.Bitmap critlow_1 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("critlow_1", resourceCulture);

	internal static global::System.Drawing.Bitmap critlow_2 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("critlow_2", resourceCulture);

	internal static global::System.Drawing.Bitmap critlow_3 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("critlow_3", resourceCulture);

	internal static global::System.Drawing.Bitmap critlow_4 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("critlow_4", resourceCulture);

	internal static global::System.Drawing.Bitmap critlow_5 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("critlow_5", resourceCulture);

	internal static global::System.Drawing.Bitmap danish => (global::System.Drawing.Bitmap)ResourceManager.GetObject("danish", resourceCulture);

	internal static SvgImage datavalidation => (SvgImage)ResourceManager.GetObject("datavalidation", resourceCulture);

	internal static SvgImage delete => (SvgImage)ResourceManager.GetObject("delete", resourceCulture);

	internal static SvgImage delete1 => (SvgImage)ResourceManager.GetObject("delete1", resourceCulture);

	internal static SvgImage delete2 => (SvgImage)ResourceManager.GetObject("delete2", resourceCulture);

	internal static global::System.Drawing.Bitmap disabledCheckedToggleSwitch => (global::System.Drawing.Bitmap)ResourceManager.GetObject("disabledCheckedToggleSwitch", resourceCulture);

	internal static global::System.Drawing.Bitmap disabledUncheckedToggleSwitch => (global::System.Drawing.Bitmap)ResourceManager.GetObject("disabledUncheckedToggleSwitch", resourceCulture);

	internal static SvgImage documentstatistics => (SvgImage)ResourceManager.GetObject("documentstatistics", resourceCulture);

	internal static SvgImage documentstatistics1 => (SvgImage)ResourceManager.GetObject("documentstatistics1", resourceCulture);

	internal static SvgImage documentstatistics2 => (SvgImage)ResourceManager.GetObject("documentstatistics2", resourceCulture);

	internal static SvgImage driving => (SvgImage)ResourceManager.GetObject("driving", resourceCulture);

	internal static SvgImage editcomment => (SvgImage)ResourceManager.GetObject("editcomment", resourceCulture);

	internal static SvgImage electronics_desktopmac => (SvgImage)ResourceManager.GetObject("electronics_desktopmac", resourceCulture);

	internal static SvgImage enablesearch => (SvgImage)ResourceManager.GetObject("enablesearch", resourceCulture);

	internal static SvgImage enablesearch1 => (SvgImage)ResourceManager.GetObject("enablesearch1", resourceCulture);

	internal static SvgImage enablesearch2 => (SvgImage)ResourceManager.GetObject("enablesearch2", resourceCulture);

	internal static global::System.Drawing.Bitmap english => (global::System.Drawing.Bitmap)ResourceManager.GetObject("english", resourceCulture);

	internal static SvgImage find => (SvgImage)ResourceManager.GetObject("find", resourceCulture);

	internal static global::System.Drawing.Bitmap german => (global::System.Drawing.Bitmap)ResourceManager.GetObject("german", resourceCulture);

	internal static SvgImage glyph_message => (SvgImage)ResourceManager.GetObject("glyph_message", resourceCulture);

	internal static SvgImage imageload => (SvgImage)ResourceManager.GetObject("imageload", resourceCulture);

	internal static global::System.Drawing.Bitmap insert_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("insert_16x16", resourceCulture);

	internal static global::System.Drawing.Bitmap insert_32x32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("insert_32x32", resourceCulture);

	internal static SvgImage insertlistbox => (SvgImage)ResourceManager.GetObject("insertlistbox", resourceCulture);

	internal static SvgImage linecolor => (SvgImage)ResourceManager.GetObject("linecolor", resourceCulture);

	internal static SvgImage logical => (SvgImage)ResourceManager.GetObject("logical", resourceCulture);

	internal static SvgImage logical1 => (SvgImage)ResourceManager.GetObject("logical1", resourceCulture);

	internal static SvgImage lowimportance => (SvgImage)ResourceManager.GetObject("lowimportance", resourceCulture);

	internal static SvgImage open => (SvgImage)ResourceManager.GetObject("open", resourceCulture);

	internal static SvgImage open1 => (SvgImage)ResourceManager.GetObject("open1", resourceCulture);

	internal static SvgImage open2 => (SvgImage)ResourceManager.GetObject("open2", resourceCulture);

	internal static SvgImage open3 => (SvgImage)ResourceManager.GetObject("open3", resourceCulture);

	internal static SvgImage open4 => (SvgImage)ResourceManager.GetObject("open4", resourceCulture);

	internal static SvgImage paymentunpaid => (SvgImage)ResourceManager.GetObject("paymentunpaid", resourceCulture);

	internal static SvgImage pencolor => (SvgImage)ResourceManager.GetObject("pencolor", resourceCulture);

	internal static SvgImage pencolor1 => (SvgImage)ResourceManager.GetObject("pencolor1", resourceCulture);

	internal static SvgImage properties => (SvgImage)ResourceManager.GetObject("properties", resourceCulture);

	internal static SvgImage properties1 => (SvgImage)ResourceManager.GetObject("properties1", resourceCulture);

	internal static SvgImage reviewers => (SvgImage)ResourceManager.GetObject("reviewers", resourceCulture);

	internal static SvgImage save => (SvgImage)ResourceManager.GetObject("save", resourceCulture);

	internal static SvgImage save_as => (SvgImage)ResourceManager.GetObject("save as", resourceCulture);

	internal static SvgImage save_as1 => (SvgImage)ResourceManager.GetObject("save as1", resourceCulture);

	internal static SvgImage save_as2 => (SvgImage)ResourceManager.GetObject("save as2", resourceCulture);

	internal static SvgImage save1 => (SvgImage)ResourceManager.GetObject("save1", resourceCulture);

	internal static global::System.Drawing.Bitmap saveandnew_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("saveandnew_16x16", resourceCulture);

	internal static global::System.Drawing.Bitmap saveandnew_32x32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("saveandnew_32x32", resourceCulture);

	internal static SvgImage saveas => (SvgImage)ResourceManager.GetObject("saveas", resourceCulture);

	internal static global::System.Drawing.Bitmap savepagesetup_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("savepagesetup_16x16", resourceCulture);

	internal static global::System.Drawing.Bitmap savepagesetup_32x32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("savepagesetup_32x32", resourceCulture);

	internal static SvgImage shopping_package => (SvgImage)ResourceManager.GetObject("shopping_package", resourceCulture);

	internal static SvgImage shopping_package1 => (SvgImage)ResourceManager.GetObject("shopping_package1", resourceCulture);

	internal static SvgImage showallfieldresults => (SvgImage)ResourceManager.GetObject("showallfieldresults", resourceCulture);

	internal static SvgImage snapinsertheader => (SvgImage)ResourceManager.GetObject("snapinsertheader", resourceCulture);

	internal static SvgImage support => (SvgImage)ResourceManager.GetObject("support", resourceCulture);

	internal static SvgImage support1 => (SvgImage)ResourceManager.GetObject("support1", resourceCulture);

	internal static SvgImage tooltips => (SvgImage)ResourceManager.GetObject("tooltips", resourceCulture);

	internal static SvgImage travel_hotel => (SvgImage)ResourceManager.GetObject("travel_hotel", resourceCulture);

	internal static SvgImage travel_hotel1 => (SvgImage)ResourceManager.GetObject("travel_hotel1", resourceCulture);

	internal static global::System.Drawing.Bitmap whiteWelrotecLogo => (global::System.Drawing.Bitmap)ResourceManager.GetObject("whiteWelrotecLogo", resourceCulture);

	internal static SvgImage wordwrap => (SvgImage)ResourceManager.GetObject("wordwrap", resourceCulture);

	internal Resources()
	{
	}
}
