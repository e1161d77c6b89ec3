/*
 * Checks the tool's read calls against the SVM test host, which answers from fixed data files, by
 * asserting totals, row counts and field values of that data. Every grid read goes through the
 * generic GetPatchGridDataFromSvm: the request context chooses the view, and the type argument
 * chooses how rows are deserialized. Detail reads use GetPatchInfoFromSvmAsync and its sibling
 * methods in the same way. Results are nested: the outer Data is the call's response, and the
 * inner Data is the server's payload. The download test fetches the file once on its own, then
 * compares its bytes and hash with what the tool saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Xunit;

namespace PatchPublisher.Tests.Svm
{
    /// <summary>The tool's reads through 007's SvmService, answered from stubs/Hosts/data/svm.</summary>
    [Collection("SettingsFile")]
    public class SvmReadTests : SvmTestBase
    {
        [Fact]
        public async Task PatchGridsListTheirRowsWithTheTotal()
        {
            var sps = await Svm.GetPatchGridDataFromSvm<ProductSps>(Settings, new SpsPatchViewRequestContext("", new ProductSps()), Progress);
            // The same SPS request is sent again with OnlyUpdatable = 1, so the assertions can
            // compare the unfiltered total of 4 with a strictly smaller filtered one.
            var updatable = await Svm.GetPatchGridDataFromSvm<ProductSps>(Settings, new SpsPatchViewRequestContext("", new ProductSps()) { OnlyUpdatable = 1 }, Progress);
            var vpm = await Svm.GetPatchGridDataFromSvm<ProductVpm>(Settings, new VpmPatchViewRequestContext(""), Progress);
            var templates = await Svm.GetPatchGridDataFromSvm<ProductTemplate>(Settings, new TemplatePatchViewRequestContext(""), Progress);
            // The byop grid is read for the "SPS" source, and every returned row must carry a
            // non-empty Download value.
            var byop = await Svm.GetPatchGridDataFromSvm<ProductByop>(Settings, new ByopPatchViewRequestContext("", "SPS"), Progress);
            var rules = await Svm.GetPatchGridDataFromSvm<ProductCustomRules>(Settings, new CustomRulesPatchViewRequestContext(""), Progress);

            Assert.Equal(4, sps.Data.Data.Total);
            Assert.Equal("Contoso Reader 11.x", sps.Data.Data.Rows[0].ProductName);
            Assert.True(updatable.Data.Data.Total < 4);
            Assert.Equal(4, vpm.Data.Data.Total);
            Assert.Equal("7001", templates.Data.Data.Rows.Single().TemplateId);
            Assert.All(byop.Data.Data.Rows, r => Assert.NotEmpty(r.Download));
            Assert.Equal("lobclient.exe", rules.Data.Data.Rows.Single().CustomFilename);
        }

        [Fact]
        public async Task HostsArePagedByStartWithTheTotalOfAllPages()
        {
            // The two requests differ in start, 0 then 3, and in the argument before it, 1 then 2.
            // The first answer's rows after skipping three must equal the second answer's rows.
            // For example, with all five hosts in the first answer, the second holds the last two.
            var first = await Svm.GetPatchGridDataFromSvm<ProductHost>(Settings, new HostPatchViewRequestContext("", "0", 0, 1, 0, new ProductHost()), Progress);
            var second = await Svm.GetPatchGridDataFromSvm<ProductHost>(Settings, new HostPatchViewRequestContext("", "0", 0, 2, 3, new ProductHost()), Progress);

            // Total counts every page, so both answers report 5 whatever slice of rows they carry.
            Assert.Equal(5, first.Data.Data.Total);
            Assert.Equal(5, second.Data.Data.Total);
            Assert.Equal(first.Data.Data.Rows.Skip(3).Select(h => h.HostName), second.Data.Data.Rows.Select(h => h.HostName));
        }

        [Fact]
        public async Task GroupsSitesViewSettingsAgentsAndLanguagesAreRead()
        {
            var groups = await Svm.GetSmartGroupDataFromSvm<SvmSmartGroupResult>(Settings, Progress);
            var hostGroups = await Svm.GetHostSmartGroupDataFromSvm<SvmSmartGroupResult>(Settings, Progress);
            var sites = await Svm.GetSiteDataFromSvm<ProductHost>(Settings, Progress);
            var view = await Svm.GetConfigureViewDataFromSvm(Settings, Progress);
            var agents = await Svm.GetAgentDeploymentDataFromSvm(Settings, Progress);
            // The language reads are typed as JObject, so their "rows" arrays are reached by key
            // below: 2 selected languages and 24 available.
            var selected = await Svm.GetSelectedPackageLanguages<JObject>(Settings, Progress);
            var all = await Svm.GetAllPackageLanguages<JObject>(Settings, Progress);

            Assert.Equal(new[] { "All Products", "Insecure Products", "Contoso Products" }, groups.Data.Data.Select(g => g.SmartGroupName));
            Assert.Equal(3, hostGroups.Data.Data.Count);
            Assert.Equal("Headquarters", sites.Data.Data.Rows[0].GroupName);
            Assert.Equal(5001, view.Data.SettingsData.CstId);
            Assert.Equal(5, agents.Data.Data.NumberOfHosts);
            Assert.Equal(2, ((JArray)selected.Data.Data["rows"]).Count);
            Assert.Equal(24, ((JArray)all.Data.Data["rows"]).Count);
        }

        [Fact]
        public async Task PatchPackageHostAndAdvisoryDetailsAreRead()
        {
            // The app setting is pointed at the same host as Settings.SvmServer before the detail
            // reads, so every read below reaches the test host whichever address it uses.
            AppSettings.Set("SvmPublicApiUri", Hosts.SvmUri.ToString());

            var sps = await Svm.GetPatchInfoFromSvmAsync<SpsPackageInfo>(Settings, new SpsPatchInfoRequestContext("1001", "2001"), Progress);
            var vpm = await Svm.GetPatchInfoFromSvmAsync<VpmPackageInfo>(Settings, new VpmPackageInfoRequestContext("1001", "3001"), Progress);
            var parameters = await Svm.GetPatchInfoFromSvmAsync<SpsInstallParamResult>(Settings, new SpsInstallParamRequestContext("1001", "2001"), Progress);
            var script = await Svm.GetPatchInfoFromSvmAsync<SpsScriptResult>(Settings, new SpsScriptRequestContext("js"), Progress);
            var paths = await Svm.GetPatchInfoFromSvmAsync<FileDefinitionPathResult>(Settings, new SpsFileDefPathRequestContext("1001", "11.4.2.0"), Progress);
            var vendor = await Svm.GetVendorPatchDetailsFromSvm<ProductVpmDetails>(Settings, "3001", Progress);
            var host = await Svm.GetHostDetailsFromSvm<HostOverview>(Settings, "501", Progress);
            // With all three flags set to "1", the answer must hold exactly one row per state.
            // These are compared in sorted order, so the order the host returns them in does not
            // matter.
            var scan = await Svm.GetHostScanResultsFromSvm<JObject>(Settings, "501", new HostConfigRequestContext { SecureValue = "1", EndOfLifeValue = "1", InsecureValue = "1" }, Progress);
            var advisory = await Svm.GetSAIDDetailsFromSVM<AdvisoryInformation>(Settings, new SAIDDetailsPatchViewRequestContext(90001), Progress);
            // The template id 7001 is the same one the template grid lists as its only row in the
            // grid test.
            var template = await Svm.GetDataFromSvmAsync<SpsTemplateInfo>(Settings, new SvmTemplateDataRequestContext("7001"), Progress);
            var tab = await Svm.GetVPMTabDetails(Settings, new VPMDetailsCutomizeViewRequestContext(3001, "5001"), Progress);

            Assert.Equal("11.4.2.0", sps.Data.PatchInfo.SecureVersion);
            Assert.Equal(sps.Data.PatchInfo.Sha1, sps.Data.PatchInfo.HashKey);
            Assert.Equal("ContosoReader_11.4.2_x64.msi", vpm.Data.PatchInfo.Filename);
            Assert.Equal(2, parameters.Data.Data.Rows.Count);
            Assert.Contains("WScript.Shell", script.Data.Data.Script);
            Assert.Equal("%PROGRAMFILES%\\Contoso\\Reader\\reader.exe", paths.Data.Rows[0].Path);
            Assert.Equal("/qn /norestart", vendor.Data.SilentParams);
            Assert.Equal("WS-001", host.Data.Data.HostInfo.Host);
            Assert.Equal(new[] { "End-Of-Life", "Insecure", "Secure" }, scan.Data.Data.Select(r => (string)r["state"]).OrderBy(x => x));
            Assert.Equal("SA90001", advisory.Data.Data.details.saId);
            Assert.Equal("Contoso Reader - silent, no restart", template.Data.Data.TemplateName);
            Assert.Equal("ContosoReader_11.4.2_x64.msi", tab.Packages.Single().FileName);
        }

        [Fact]
        public async Task DownloadKeepsTheServedFileUnderItsName()
        {
            var url = Hosts.SvmUri + "files/vpm/3001/ContosoReader_11.4.2_x64.msi";
            // The bytes are fetched directly first, outside the tool, as the reference for both
            // content and hash.
            var served = await new System.Net.Http.HttpClient().GetByteArrayAsync(url);

            // The tool must save the file under the last segment of the URL. This is checked by
            // file name, by byte equality with the reference, and by the stored SHA-1.
            var entry = await Svm.DownloadFilesAsync(new SvmFileDownloadContext(url, AdminUid, false), Settings, Progress);

            Assert.Equal("ContosoReader_11.4.2_x64.msi", Path.GetFileName(entry.Data.LocalPath));
            Assert.Equal(served, File.ReadAllBytes(entry.Data.LocalPath));
            // BitConverter.ToString gives uppercase hex pairs joined by dashes, such as "AB-CD".
            // Removing the dashes gives "ABCD", the form that Sha1Hash is compared against.
            Assert.Equal(BitConverter.ToString(SHA1.Create().ComputeHash(served)).Replace("-", ""), entry.Data.Sha1Hash);
        }
    }
}
