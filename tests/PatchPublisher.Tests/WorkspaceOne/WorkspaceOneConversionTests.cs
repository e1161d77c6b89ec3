/*
 * Checks WorkSpaceOneJsonBuilder, which turns SVM task data (snake_case JSON) and a package path
 * into the Workspace ONE application record. TaskData builds a base install task, optionally
 * merged with overrides, and is reused by the plug-in tests. Convert serializes the builder's
 * result to a JObject so the tests can assert on the sent property names. The tests cover an
 * ordinary install, an uninstall with a restart handler and always_installable, and an MSI with a
 * vpm_id.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WorkspaceOneConverter;
using Xunit;

namespace PatchPublisher.Tests.WorkspaceOne
{
    /// <summary>
    /// The rules the Workspace ONE publish rests on: 012 turns SVM task data into the application
    /// record the plug-in sends to begin-install.
    /// </summary>
    public class WorkspaceOneConversionTests
    {
        /// <summary>
        /// Returns the base task as JSON text. Extra properties are merged over it, and new names
        /// such as VendorPatchModuleId are added.
        /// </summary>
        internal static string TaskData(object extra = null)
        {
            var data = JObject.FromObject(new
            {
                product_name = "Foo Reader",
                publish_type = 1,
                package_id = "4711",
                product_code = "{11111111-2222-3333-4444-555555555555}",
                upgrade_code = "{AAAAAAAA-BBBB-CCCC-DDDD-EEEEEEEEEEEE}",
                architecture = "only64",
                patched_version = "2.1.0.5",
                package_arguments = "/qn",
                criticality = 1,
                special_handlers = new long[0],
                package_paths = new[] { new { csidls = new[] { 38 }, path_data = "\\Foo\\foo.exe" }, new { csidls = new int[0], path_data = "C:\\Tools\\foo.dll" } }
            });
            if (extra != null)
                data.Merge(JObject.FromObject(extra));
            return data.ToString();
        }

        private static JObject Convert(string packagePath, string taskData) =>
            JObject.FromObject(new WorkSpaceOneJsonBuilder().BuildWorkSpaceOneAppData(packagePath, taskData));

        [Fact]
        public void SpsInstallMapsFieldsPathsAndCriteria()
        {
            var app = Convert("/cache/FooSetup.exe", TaskData());

            Assert.Equal("Foo Reader", (string)app["ApplicationName"]);
            // The bundle id is built from the lower-cased product name, the architecture "only64"
            // written as "x64", and a trailing 1033.
            Assert.Equal("welrotec-svm-sps-foo reader-x64-1033", (string)app["BundleId"]);
            Assert.Equal("2.1.0.5", (string)app["AppVersion"]);
            Assert.Equal(4, (int)app["Criticality"]);               // 1 is reversed against 5
            Assert.Equal("x64", (string)app["SupportedProcessorArchitecture"]);
            var how = app["DeploymentOptions"]["HowToInstall"];
            // Only the file name of the package path is used, quoted, followed by
            // package_arguments.
            Assert.Equal("\"FooSetup.exe\" /qn", (string)how["InstallCommand"]);
            Assert.Equal("DoNotRestart", (string)how["DeviceRestart"]);

            // Install while either file is older; the first path gets its CSIDL variable, the last link is END.
            var when = (JArray)app["DeploymentOptions"]["WhenToInstall"]["DataContingencies"];
            // CSIDL 38 turns the first path into a %PROGRAMFILES% path. The second path has no
            // CSIDLs, so it is used as given.
            Assert.Equal(new[] { "%PROGRAMFILES%\\Foo\\foo.exe", "C:\\Tools\\foo.dll" }, when.Select(c => (string)c["FileCriteria"]["Path"]));
            Assert.All(when, c => Assert.Equal("LessThan", (string)c["FileCriteria"]["VersionCondition"]));
            Assert.Equal(new[] { "OR", "END" }, when.Select(c => (string)c["LogicalCondition"]));
            // 5 is the fourth part of patched_version 2.1.0.5.
            Assert.Equal(5, (int)when[0]["FileCriteria"]["RevisionNumber"]);

            // Done when the marker key (64- or 32-bit view) or the file at the version is there.
            var done = (JArray)app["DeploymentOptions"]["WhenToCallInstallComplete"]["CriteriaList"];
            // The registry marker path ends in package_id 4711.
            Assert.Equal(@"HKLM\Software\Galmevik\Updates\Installed\4711", (string)done[0]["RegistryCriteria"]["Path"]);
            Assert.Equal(@"HKLM\Software\Wow6432Node\Galmevik\Updates\Installed\4711", (string)done[1]["RegistryCriteria"]["Path"]);
            // Four criteria: the two registry views followed by the two file checks.
            Assert.Equal(4, done.Count);
            Assert.Equal("END", (string)done.Last["LogicalCondition"]);
        }

        [Fact]
        public void UninstallRestartAndAlwaysInstallableRules()
        {
            // In this test publish_type 2 selects uninstall, criticality 0 goes to the default,
            // special handler 3 gives a forced restart, and always_installable removes the install
            // conditions.
            var app = Convert("/cache/FooSetup.exe", TaskData(new { publish_type = 2, criticality = 0, special_handlers = new[] { 3 }, always_installable = true }));

            Assert.Equal("Foo Reader (Uninstall)", (string)app["ApplicationName"]);
            Assert.Null(app["Criticality"]);                         // 0 maps to -1, the default, which is not sent
            Assert.Equal("ForceRestart", (string)app["DeploymentOptions"]["HowToInstall"]["DeviceRestart"]);
            Assert.Empty((JArray)app["DeploymentOptions"]["WhenToInstall"]["DataContingencies"]);
            var files = ((JArray)app["DeploymentOptions"]["WhenToCallInstallComplete"]["CriteriaList"]).Where(c => c["FileCriteria"] != null).ToList();
            // An uninstall counts as done once the file is newer than every version of its major.
            Assert.All(files, c => Assert.Equal("GreaterThan", (string)c["FileCriteria"]["VersionCondition"]));
            // The first file's major version is kept and the minor is set to 99999, so any 2.x
            // version counts as older.
            Assert.Equal(99999, (int)files[0]["FileCriteria"]["MinorVersion"]);
        }

        [Fact]
        public void VpmMsiRunsThroughMsiexecAndChecksTheProductCode()
        {
            // A vpm_id together with an .msi path makes the builder use msiexec and the product
            // code instead of the registry marker.
            var app = Convert("/cache/foo-2.1.msi", TaskData(new { vpm_id = "vpm-77" }));

            Assert.Equal("msiexec.exe /i \"foo-2.1.msi\" /qn", (string)app["DeploymentOptions"]["HowToInstall"]["InstallCommand"]);
            var done = (JArray)app["DeploymentOptions"]["WhenToCallInstallComplete"]["CriteriaList"];
            Assert.Equal("{11111111-2222-3333-4444-555555555555}", (string)done[0]["AppCriteria"]["ApplicationIdentifier"]);
            Assert.Null(done.FirstOrDefault(c => c["RegistryCriteria"] != null));
        }
    }
}
