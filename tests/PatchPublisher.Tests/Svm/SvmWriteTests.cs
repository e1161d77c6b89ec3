/*
 * Drives the tool's write calls against the SVM test host. It checks their effect by reading back
 * through the tool or by taking snapshots of the host's stored tables. Most tests first call
 * Connection, which saves a distribution connection through DistributionService, tested against
 * the distribution test host, and returns the id SVM assigned to it. The wizard saves, deployments
 * and subscriptions that follow all refer to that id. Deployments reads the deployment grid so
 * tests can see queued publish records and their deletion. The aliases at the top tell apart two
 * pairs of same-named PauseData and ResumeData types, one pair for VPM subscriptions and one for
 * templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Xunit;
using VpmPause = Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm.PauseData;
using VpmResume = Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm.ResumeData;
using PauseData = Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.PauseData;
using ResumeData = Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.ResumeData;

namespace PatchPublisher.Tests.Svm
{
    /// <summary>
    /// The tool's saves, deletes and subscriptions through 007's services; a Workspace ONE
    /// connection (tested against its stand-in, then saved to SVM) is the distribution target.
    /// </summary>
    [Collection("SettingsFile")]
    public class SvmWriteTests : SvmTestBase
    {
        public SvmWriteTests() : base(workspaceOnePort: 0) { }

        /// <summary>
        /// isNew and oldName together choose the action: true with no old name adds a connection,
        /// and false with the old name renames it. Data is true when the save succeeds, and Error
        /// carries SVM's refusal text otherwise.
        /// </summary>
        private Task<Response<bool>> SaveConnection(string name, bool isNew, string oldName = null) =>
            new DistributionService().TestConnection(
                new DistributionSystemTestConnectionContext(new BasicWorkspaceOneConnectionData(name, Hosts.WorkspaceOneUri, "t3nantC0de-1", "ws1admin", "Ws1-Passw0rd", "Sales(571)", null, null, false), isNew, oldName),
                Settings, Welrotec.PatchPublisher.Logging.Logging.Logger, Progress);

        private async Task<int> Connection()
        {
            Assert.True((await SaveConnection("WS1", true)).Data);
            // Single throws unless exactly one connection is listed, so this also asserts that the
            // new connection is the only one stored.
            return (await Svm.GetDistributionConnectionsFromSvmAsync<List<SvmConnection>>(Settings, Progress)).Data.Data.Single().ConnectionId;
        }

        /// <summary>The subscription dialogs' payload ("subscription_data"); the 002 wrapper classes do not carry the marker interface yet.</summary>
        private sealed class Subscription : ISupportPatchSubscription
        {
            public Subscription(object data) => Data = data;
            /// <summary>
            /// The JsonProperty name makes the object serialize as {"subscription_data": ...}, the
            /// payload that SaveSubscribedPatch sends. The interface is what lets
            /// SaveSubscribedPatch accept it.
            /// </summary>
            [JsonProperty("subscription_data")] public object Data { get; }
        }

        /// <summary>
        /// Callers apply Single or Empty to the returned rows to check how many deployment records
        /// exist.
        /// </summary>
        private async Task<List<ProductPatchDeployment>> Deployments() =>
            (await Svm.GetPatchGridDataFromSvm<ProductPatchDeployment>(Settings, new PatchDeploymentRequestContext(new ProductPatchDeployment()), Progress)).Data.Data.Rows;

        [Fact]
        public async Task ConnectionsAreAddedRenamedRefusedTwiceAndDeleted()
        {
            await Connection();
            // Saving the same name as new a second time must be refused, with the "already exists"
            // text checked below.
            var twice = await SaveConnection("WS1", true);
            var renamed = await SaveConnection("WS1 renamed", false, "WS1");
            var listed = await Svm.GetDistributionConnectionsFromSvmAsync<List<SvmConnection>>(Settings, Progress);
            // The delete is identified by connection name and type; the remaining fields are null.
            var deleted = await Svm.DeleteDistributionConnectionFromSvm(new ConnectionRequestContext
            {
                Data = new ConnectionRequestData("WS1 renamed", null, null, null, null, DistributionSystemType.Ws1, null),
                ActionType = SvmConnectionActionType.Delete
            }, Settings, Progress);

            Assert.Equal("SVM - A connection named 'WS1' already exists.", twice.Error.Message);
            Assert.True(renamed.Data);
            // The listing appends the system type in parentheses to the new name.
            Assert.Equal("WS1 renamed ( Workspace ONE )", listed.Data.Data.Single().ConnectionName);
            Assert.True(deleted.Data, deleted.Error?.Message);
            // Snapshot reads the host's stored table directly. This proves the delete reached the
            // server and is not only reflected in what the tool reads back.
            Assert.Empty(Hosts.Svm.Snapshot("connections"));
        }

        [Fact]
        public async Task AWizardSaveQueuesAPublishTaskShownInThePackageStatus()
        {
            var connection = await Connection();
            var wizard = new VpmPatchWizardData { VpmId = "3001", ProductId = "1001", PatchedVersion = "11.4.2.0", PackageGuid = Guid.NewGuid(), ConnectionIds = { connection } };

            // The progress callback adds each message to Messages directly instead of going
            // through Progress.
            var saved = await Svm.SavePatchWizardInfoToSvmAsync(Settings, new SavePatchWizardRequestContext<VpmPatchWizardData>(PublishType.Package, wizard), p => Messages.Add(p.Message));

            Assert.True(saved.Data.Success);
            // The save must queue exactly one task, of type publish_package, carrying the wizard's
            // package guid as package_id.
            var task = Hosts.Svm.Snapshot("tasks").Single();
            Assert.Equal("publish_package", (string)task["task_type"]);
            Assert.Equal(wizard.PackageGuid.ToString(), (string)task["data"]["package_id"]);
            var row = (await Deployments()).Single();
            // The single deployment row must link the VPM id and connection name to the queued
            // task's id.
            Assert.Equal(("3001", "WS1", (string)task["task_id"]), (row.VpmId, row.ConnectionName, row.TaskGuid));
        }

        [Fact]
        public async Task DeploymentAssignmentsAreSavedReadAndTheRecordDeletedOnce()
        {
            var connection = await Connection();
            // Only the VPM id and connection are set, which is enough for the host to create one
            // deployment row.
            await Svm.SavePatchWizardInfoToSvmAsync(Settings, new SavePatchWizardRequestContext<VpmPatchWizardData>(PublishType.Package,
                new VpmPatchWizardData { VpmId = "3001", ConnectionIds = { connection } }), p => { });
            var row = (await Deployments()).Single();
            // The assignment is built from JSON holding only connection_id, so the model is filled
            // through its JSON names rather than by setting properties.
            row.AssignmentConnections = new List<IntuneAssignmentsModel> { JObject.Parse("{\"connection_id\":" + connection + "}").ToObject<IntuneAssignmentsModel>() };

            var saved = await Svm.SaveProductPatchDeploymentAssignments<SvmResult>(Settings, new PatchDeploymentRequestContext(row), Progress);
            var read = await Svm.GetProductPatchDeploymentAssignments<JObject>(Settings, new PatchDeploymentRequestContext(row), Progress);
            var deleted = await Svm.DeletePatchDeploymentFromSvm<SvmResult>(Settings, row.Id, Progress);
            // The second delete targets the same id after its record is gone. Its error outcome is
            // asserted below.
            var again = await Svm.DeletePatchDeploymentFromSvm<SvmResult>(Settings, row.Id, Progress);

            Assert.True(saved.Data.Success);
            Assert.Single(read.Data.Data.Rows.AssignmentConnections);
            Assert.True(deleted.Data.Success);
            Assert.Empty(await Deployments());
            // The server's error answer (404 with an error code) reaches the caller as an error, not data.
            Assert.Null(again.Data);
            Assert.Equal("ERROR: Unable to get response from Svm connection due to error code NotFound", again.Error.Message);
        }

        [Fact]
        public async Task SubscriptionsArePausedResumedAndEnded()
        {
            var connection = await Connection();
            var vpm = new VpmSubscriptionPatchData();
            vpm.VpmSubscribePatchData.ConnectionIds.Add(connection);
            vpm.VpmSubscribePatchData.VPMSubscriptionData.Add(new VPMSubscriptionData { VpmId = "3001", ProductName = "Contoso Reader", Version = "11.4.2.0" });
            var sps = new SpsSubscriptionPatchData();
            sps.SpsSubscribePatchData.ConnectionIds.Add(connection);
            sps.SpsSubscribePatchData.SpsTemplateData.Add(new SpsTemplateData { TemplateId = "7001", TemplateName = "Contoso Reader 11.x", Version = "11.4.2.0" });
            vpm.VpmSubscribePatchData.ForceTrigger = sps.SpsSubscribePatchData.ForceTrigger = "true"; // a task each, now

            // Each payload is wrapped in Subscription so it serializes under subscription_data.
            // PatchViewType tells VPM saves apart from template saves.
            Assert.NotNull((await Svm.SaveSubscribedPatch<JObject>(PatchViewType.Vpm, Settings, new Subscription(vpm.VpmSubscribePatchData), Progress)).Data);
            Assert.NotNull((await Svm.SaveSubscribedPatch<JObject>(PatchViewType.Template, Settings, new Subscription(sps.SpsSubscribePatchData), Progress)).Data);
            var details = await Svm.GetPatchGridDataFromSvm<VpmSubscriptionDetailsData>(Settings, new PatchInformationRequestContext("", "3001"), Progress);
            // Each call lists the ids to act on. The integer argument is 2 for pause and 1 for
            // resume, in both the VPM and the template calls.
            var paused = await Svm.PauseSubscribedPatch<SvmSubscriptionResult>(Settings, PatchViewType.Vpm, new VpmPackageSubscriptionPauseRequestContext(new List<VpmPause> { new VpmPause { vpm_id = "3001" } }, 2), Progress);
            var resumed = await Svm.ResumeSubscribedPatch<SvmSubscriptionResult>(Settings, PatchViewType.Vpm, new VpmPackageSubscriptionResumeRequestContext(new List<VpmResume> { new VpmResume { vpm_id = "3001" } }, 1), Progress);
            var templatePaused = await Svm.TemplatePauseSubscribedPatch<SvmSubscriptionResult>(Settings, PatchViewType.Template, new TemplatePackageSubscriptionPauseRequestContext(new List<PauseData> { new PauseData { template_id = "7001" } }, 2), Progress);
            var templateResumed = await Svm.TemplateResumeSubscribedPatch<SvmSubscriptionResult>(Settings, PatchViewType.Template, new TemplatePackageSubscriptionResumeRequestContext(new List<ResumeData> { new ResumeData { template_id = "7001" } }, 1), Progress);

            Assert.Equal("11.4.2.0", details.Data.Data.Rows.Single().Version);
            // Two tasks means one from each forced subscription save; pausing and resuming add
            // none.
            Assert.Equal(2, Hosts.Svm.Snapshot("tasks").Count());
            Assert.Equal(new[] { "1 subscription(s) paused.", "1 subscription(s) resumed." }, new[] { paused.Data.msg, resumed.Data.msg });
            Assert.True(templatePaused.Data.Success && templateResumed.Data.Success);
            // The VPM unsubscribe takes only the id, while the template unsubscribe also takes a
            // second name.
            Assert.True((await Svm.UnsubscribePatch(Settings, Progress, new PatchUnsubscriptionData("3001", PatchViewType.Vpm))).Data);
            Assert.True((await Svm.UnsubscribePatch(Settings, Progress, new PatchUnsubscriptionData("7001", "Contoso", PatchViewType.Template))).Data);
            // An empty subscriptions table shows that both unsubscribes removed their records on
            // the host.
            Assert.Empty(Hosts.Svm.Snapshot("subscriptions"));
        }

        [Fact]
        public async Task ViewSettingsRulesAndTemplatesAreSavedAndDeleted()
        {
            // Both view saves write into the host's configuration store. The assertions read the
            // keys sps.onlyUpdatable, vpm.downloadOnly and vpm.langSelected_0 from there.
            await Svm.SaveStoreViewDataToSvm<SvmResult>(Settings, new SpsPatchViewStoreRequestContext { only_updatable = "1" }, Progress);
            await Svm.SaveStoreViewDataToSvm<SvmResult>(Settings, new VpmPatchViewStoreRequestContext { download_product_only = "1", lang_selected = "English" }, Progress);
            var view = (await Svm.GetConfigureViewDataFromSvm(Settings, Progress)).Data;
            var rule = await Svm.SaveCustomRuleRequestData<SvmResult>(Settings, new CustomRulesRequestContext { Name = "Tool", Filename = "tool.exe", Path = "C:\\Tools\\tool.exe" }, Progress);
            var rules = await Svm.GetPatchGridDataFromSvm<ProductCustomRules>(Settings, new CustomRulesPatchViewRequestContext(""), Progress);
            // Rule "1" is deleted only after the rule list was read, so that list still shows the
            // data file's rule and the new one.
            var ruleDeleted = await Svm.DeleteCustomRulesFromSvm<SvmResult>(Settings, new CustomRulesData("1"), Progress);
            var templateDeleted = await Svm.DeletePatchTemplateFromSvm<SvmResult>(Settings, new PatchTemplateData("7001", "Contoso"), Progress);

            // JObject.FromObject turns the snapshot's configuration into a JObject, so its dotted
            // keys can be read by string.
            var configuration = JObject.FromObject(Hosts.Svm.Snapshot("config")["configuration"]);
            Assert.Equal(("1", "1", "English"), ((string)configuration["sps.onlyUpdatable"], (string)configuration["vpm.downloadOnly"], (string)configuration["vpm.langSelected_0"]));
            Assert.NotNull(view);
            Assert.True(rule.Data.Success);
            Assert.Equal(new[] { "lobclient.exe", "tool.exe" }, rules.Data.Data.Rows.Select(r => r.CustomFilename));
            Assert.True(ruleDeleted.Data.Success && templateDeleted.Data.Success);
            // Template 7001 is the only template in the data files, so deleting it leaves the
            // table empty.
            Assert.Empty(Hosts.Svm.Snapshot("templates"));
        }
    }
}
