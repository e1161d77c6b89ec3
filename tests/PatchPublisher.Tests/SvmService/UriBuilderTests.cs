/*
 * Checks that a SPS patch-view request context turns its search and flag properties into the SVM
 * server's query string. The check covers the uid token, action, smart group id, every flag named
 * in the query, and the flag defaults that were not set.
 */
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.SvmService;
using Welrotec.PatchPublisher.SvmService.Extensions;
using Xunit;

namespace PatchPublisher.Tests.SvmService
{
    public class UriBuilderTests
    {
        [Fact]
        public void PatchListUrlNamesEachFlagByItsDescription()
        {
            var settings = new PatchPublisherSettings { SvmServer = new System.Uri("https://svm.test/"), SvmToken = "tok" };
            var context = new SpsPatchViewRequestContext("7", new ProductSps { Search = "java", SearchType = "product" })
            {
                OnlyUpdatable = 1,
                HideMicrosoftProducts = 2,
                SpsLitePage = 1
            };

            // With no using for System, UriBuilder here is the settings-based builder from the
            // imported namespaces and not System.UriBuilder.
            var url = context.GetUrlByType(new UriBuilder(settings));

            Assert.StartsWith("https://svm.test/sccm/api/?uid=tok&action=sps_package&which=read&smartgroup_id=7&search=java&searchType=product", url);
            // Flags that were not set still appear with 0. The numeric HideMicrosoftProducts value
            // 2 is passed through unchanged, while SpsLitePage = 1 is written as "true".
            Assert.Contains("&showOnlyEolOrInsecure=0&onlyUpdatable=1&hideMicrosoftProducts=2&showSolutions=0&highlightNonExisting=0&spsLitePage=true", url);
        }
    }
}
