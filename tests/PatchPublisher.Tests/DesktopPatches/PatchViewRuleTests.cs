/*
 * Checks the request contexts that PatchViewExtensions builds from product rows and view settings,
 * without any UI, along with template XML decoding and the start row of device pages. The
 * extension methods are reached by reflection because the class is looked up by name and may not
 * be public. Each test traces one input through one builder and asserts the fields it fills.
 */
using System.Linq;
using System.Reflection;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Views.PatchManagement;
using Xunit;

namespace PatchPublisher.Tests.DesktopPatches
{
    /// <summary>The rules the patch views rest on: the request contexts that PatchViewExtensions builds, and paging.</summary>
    public class PatchViewRuleTests
    {
        /// <summary>
        /// Finds the program assembly's PatchViewExtensions type by name and invokes the first
        /// static method with the given name, whatever its visibility. Overloads are not told
        /// apart, and a failure inside the method surfaces wrapped in a TargetInvocationException.
        /// </summary>
        private static object Extension(string name, params object[] args) =>
            typeof(Welrotec.PatchPublisher.Program).Assembly.GetType("Welrotec.PatchPublisher.Extensions.PatchViewExtensions")
                .GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).First(m => m.Name == name).Invoke(null, args);

        [Fact]
        public void SpsContextsFollowTheRequestType()
        {
            var product = new ProductSps { ProductId = "1001", VersionRuleId = "2001", Arch = "22", PatchedVersion = "11.4.2.0", DownloadUrl = "http://example.test/a.msi" };
            // A package-info request yields an info context whose Architecture is the product's
            // Arch.
            var info = Assert.IsType<SpsPatchInfoRequestContext>(Extension("BuildSpsRequestContextByType", PatchInfoRequestType.PackageInfo, product, SpsPackageType.Install, null, false));
            Assert.Equal("22", info.Architecture);
            var files = Assert.IsType<SpsFileDefPathRequestContext>(Extension("BuildSpsRequestContextByType", PatchInfoRequestType.FileDefPath, product, SpsPackageType.Install, null, false));
            Assert.Equal(product.DownloadUrl, files.SpsUrl);
            // A script request with something other than a script type asks for the js script.
            var script = Assert.IsType<SpsScriptRequestContext>(Extension("BuildSpsRequestContextByType", PatchInfoRequestType.SpsScript, product, SpsPackageType.Install, "not a script type", true));
            Assert.Equal("js", script.ScriptType);
            // Passing true for the multilingual argument shows up as "1" in the context.
            Assert.Equal("1", script.Multilingual);
            // VPM has no install parameters.
            Assert.Null(Extension("BuildVpmRequestContextByType", new ProductVpm { ProductId = "1001", VpmId = "3001" }, PatchInfoRequestType.InstallParamInfo));
        }

        [Fact]
        public void VpmViewFiltersAreOnForAnyTextButFalse()
        {
            // Text other than "false" counts as on: "true" and "1" give 1, "false" gives 0, and
            // the architecture flag, left unset, also gives 0.
            var data = new ConfigureViewData { VpmDownloadOnly = "true", VpmReadyDeploy = "false", VpmDigitallySigned = "1", VpmLangSelected = "English" };
            var context = Assert.IsType<VpmPatchViewRequestContext>(Extension("BuildVpmPatchViewRequestContext", data, "2"));
            Assert.Equal("2", context.SmartGroupId);
            Assert.Equal(1, context.DownloadOnly);
            Assert.Equal(0, context.ReadyDeploy);
            Assert.Equal(1, context.DigitallySigned);
            Assert.Equal(0, context.ArchWin64);
            Assert.Equal("English", context.LanguagesSelected);
        }

        [Fact]
        public void ATemplateDocumentDecodesItsEscapedXmlOnce()
        {
            // Template XML comes back HTML-escaped, so an escaped "<" inside a value stays text.
            var template = new Welrotec.PatchPublisher.Core.Model.Patch.Template.SpsTemplateInfo { XmlText = "&lt;packageContent&gt;&lt;description&gt;x &amp;lt; y &amp;amp; z&lt;/description&gt;&lt;/packageContent&gt;" };
            // The value is escaped twice. One HTML decode turns "x &amp;lt; y &amp;amp; z" into "x
            // &lt; y &amp; z", and the XML parser turns that into "x < y & z". A second decode
            // would have broken the document.
            Assert.Equal("x < y & z", template.Document.DocumentElement.InnerText);
        }

        [Fact]
        public void DevicePagesStartAfterTheRowsOfEarlierPages()
        {
            // The devices view asks page n from row (n - 1) * limit (HostsPatchViewControl.gridViewHost_TopRowChanged).
            var context = new HostPatchViewRequestContext("1", "0", 0, 3, (3 - 1) * 1000, new ProductHost());
            Assert.Equal(3, context.CurrentPage);
            Assert.Equal(2000, context.StartIndex);
        }
    }
}
