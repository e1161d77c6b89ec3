/*
 * Checks that the settings file round-trips through SettingsService, and that FileService reports
 * its state on disk. The constructor and Dispose both delete the file at
 * AppLocator.SettingsLocation, so every test starts and ends without one. Tests in the
 * "SettingsFile" collection share that path, and xUnit never runs tests of one collection in
 * parallel. SettingsService saves and loads the settings object, while FileService reads the raw
 * file and says whether it is encrypted.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Infra;
using Xunit;

namespace PatchPublisher.Tests.Infra
{
    /// <summary>
    /// The tool's settings file (patchpublisher.json beside the program) through SettingsService and FileService.
    /// </summary>
    [Collection("SettingsFile")]
    public class SettingsServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this delete runs before every test;
        /// File.Delete does nothing when the file is absent.
        /// </summary>
        public SettingsServiceTests() => File.Delete(AppLocator.SettingsLocation);

        public void Dispose() => File.Delete(AppLocator.SettingsLocation);

        [Fact]
        public async System.Threading.Tasks.Task SavedSettingsAreEncryptedOnDiskAndReadBackEqual()
        {
            var service = new SettingsService();
            var settings = await service.GetSettingsAsync();
            settings.DaemonName = "daemon-1";
            settings.StopTasksOnFailure = true;
            settings.DistributionSystems = new System.Collections.Generic.List<IDistributionSystem>
            {
                new BigFixDistributionSystem("BigFix 1", new Uri("https://bigfix.example:52311"), "admin", "secret")
            };

            Assert.True(service.SaveSettings(settings));

            // The plain daemon name must not appear in the raw text, which shows the saved content
            // is not readable JSON.
            var onDisk = File.ReadAllText(AppLocator.SettingsLocation);
            Assert.DoesNotContain("daemon-1", onDisk);
            Assert.True(new FileService().IsFileEncrypted());

            // A second SettingsService instance makes the checks below read what the first one
            // wrote to disk, not the object kept in memory.
            var loaded = await new SettingsService().GetSettingsAsync();
            Assert.Equal("daemon-1", loaded.DaemonName);
            Assert.True(loaded.StopTasksOnFailure);
            // Single also requires that exactly one distribution system came back, and IsType that
            // its concrete type survived the save.
            var bigFix = Assert.IsType<BigFixDistributionSystem>(loaded.DistributionSystems.Single());
            Assert.Equal("BigFix 1", bigFix.ConnectionName);
            Assert.Equal("secret", bigFix.Credential.Password);
        }

        [Fact]
        public async System.Threading.Tasks.Task MissingSettingsFileIsCreatedAndGivesDefaults()
        {
            var settings = await new SettingsService().GetSettingsAsync();

            // Loading with no file on disk creates the file as a side effect and hands back an
            // object whose fields are unset.
            Assert.True(File.Exists(AppLocator.SettingsLocation));
            Assert.NotNull(settings);
            Assert.Null(settings.DaemonName);
        }

        [Fact]
        public async System.Threading.Tasks.Task UnreadableSettingsFileGivesDefaults()
        {
            // Malformed JSON is written as plain text; loading falls back to defaults and leaves
            // the file unencrypted.
            File.WriteAllText(AppLocator.SettingsLocation, "{ not json");

            var settings = await new SettingsService().GetSettingsAsync();

            Assert.NotNull(settings);
            Assert.Null(settings.DaemonName);
            Assert.False(new FileService().IsFileEncrypted());
        }

        [Fact]
        public void PlainSettingsFileIsReadAsItStands()
        {
            // A plain JSON file is returned exactly as written by ReadSettingsJsonFromDisk, with
            // no decryption or reformatting.
            var json = new JObject { ["daemon_name"] = "plain" }.ToString();
            File.WriteAllText(AppLocator.SettingsLocation, json);

            Assert.Equal(json, new FileService().ReadSettingsJsonFromDisk());
        }
    }
}
