/*
 * Each test signs a copy of a real assembly with the daemon's IPackageSigningService, taken from a
 * DaemonEnvironment, using configurations that have gone through DigitalSignatureSettings' save
 * and load, as the view and the daemon use them. The custom-script path really signs: a shell
 * script runs osslsigncode with a PFX made by DigitalSigningViewTests.MakePfx, and the test then
 * reads the signer back from the file. The second test gathers the statuses and messages the
 * service reports for a failing script, a script that does nothing, an empty configuration and two
 * SignTool configurations. The class belongs to the "SettingsFile" collection, so xUnit does not
 * run it in parallel with other classes that use that collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using PatchPublisher.Tests.Daemon;
using PatchPublisher.Tests.DesktopSettings;
using Welrotec.PatchPublisher.Core.Model.Signing;
using Welrotec.PatchPublisher.Core.Services.Signing;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon;
using Xunit;

namespace PatchPublisher.Tests.Controller
{
    /// <summary>
    /// 014's package signing service as the daemon holds it, signing a file with the configuration the
    /// Digital Signing view saves: a custom script (here osslsigncode with a PFX made by openssl) really
    /// signs; SignTool (Authenticode through the Windows SDK) is not on this machine.
    /// </summary>
    [Collection("SettingsFile")]
    public class PackageSigningTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "package-signing-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Each instance has its own daemon environment, and the signing service is resolved from
        /// its services.
        /// </summary>
        private readonly DaemonEnvironment daemon = new DaemonEnvironment();
        private readonly IPackageSigningService signing;

        public PackageSigningTests()
        {
            Directory.CreateDirectory(dir);
            signing = daemon.Services().GetService<IPackageSigningService>();
        }

        public void Dispose()
        {
            daemon.Dispose();
            // The daemon is disposed before the folder holding the scripts, PFX and packages is
            // deleted.
            Directory.Delete(dir, true);
        }

        /// <summary>The configuration after a round trip through its file, as the view saves it and the daemon loads it.</summary>
        private SigningConfiguration Saved(SigningConfiguration config)
        {
            var path = Path.Combine(dir, "DigitalSignature.json");
            // Signing always works on the loaded copy, so the tests also cover the fields the file
            // round trip keeps.
            DigitalSignatureSettings.SaveConfiguration(config, path);
            return DigitalSignatureSettings.LoadConfiguration(path);
        }

        private string Script(string body)
        {
            var path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".sh");
            // The script starts with an sh shebang and is marked executable with chmod, so it can
            // be launched directly by its path.
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            DigitalSigningViewTests.Run("chmod", $"+x \"{path}\"");
            return path;
        }

        private string Package()
        {
            var path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".dll");
            // Each call copies the Logging assembly to a new name, so signing one package never
            // touches another test's file.
            File.Copy(typeof(Welrotec.PatchPublisher.Logging.Logging).Assembly.Location, path);
            return path;
        }

        /// <summary>
        /// AutoSignEnabled is set along with the Custom type; the arguments keep a {FILE}
        /// placeholder for the package path.
        /// </summary>
        private static SigningConfiguration Custom(string script, string args) =>
            new SigningConfiguration { SigningType = SigningType.Custom, AutoSignEnabled = true, CustomSigningPath = script, CustomSigningArguments = args };

        [Fact]
        public async Task ACustomScriptSignsThePackageOnceAndTheSignatureIsRead()
        {
            var pfx = DigitalSigningViewTests.MakePfx(dir, "Package-Signing-Test");
            // The script signs only when its first argument is "--in", so the test passes only if
            // the template "--in\n  {FILE}" is split into two arguments with the path as the
            // second; osslsigncode's output goes to stderr, and the signed file replaces the
            // original under the same path.
            var script = Script($"[ \"$1\" = --in ] && osslsigncode sign -pkcs12 \"{pfx}\" -pass 'S1gn!' -in \"$2\" -out \"$2.signed\" >&2 && mv \"$2.signed\" \"$2\"");
            var config = Saved(Custom(script, "--in\n  {FILE}"));
            var package = Package();

            var result = await signing.SignPackageAsync(package, config);

            // Comparing a tuple checks status and message in one assertion, and a failure shows
            // both.
            Assert.Equal((SigningStatus.Success, "Package signed successfully with custom script."), (result.Status, result.Message));
            // The Authenticode signer read from the file must carry the subject the PFX was made
            // with.
            Assert.Equal("CN=Package-Signing-Test", X509Certificate.CreateFromSignedFile(package).Subject);
            // A second call on the same file reports AlreadySigned, so the script runs only once.
            Assert.Equal(SigningStatus.AlreadySigned, (await signing.SignPackageAsync(package, config)).Status);
        }

        [Fact]
        public async Task FailingScriptsUnsignedResultsAndSignToolConfigurationsAreReported()
        {
            var package = Package();
            // The script's stderr is appended to the message after the exit code, and the message
            // is trimmed because echo adds a trailing newline.
            var failing = await signing.SignPackageAsync(package, Saved(Custom(Script("echo 'no key' >&2; exit 3"), "{FILE}")));
            // A script that exits with 0 but signs nothing gives Warning, not Success.
            var silent = await signing.SignPackageAsync(package, Saved(Custom(Script("exit 0"), "{FILE}")));
            // A default configuration is Skipped, not treated as an error.
            var none = await signing.SignPackageAsync(package, Saved(new SigningConfiguration()));
            // The PFX file does not exist, yet the message is expected to start with SignTool
            // being unavailable.
            var pfx = await signing.SignPackageAsync(package, Saved(new SigningConfiguration { SigningType = SigningType.Standard, PfxFilePath = Path.Combine(dir, "signer.pfx"), PfxPassword = "S1gn!" }));
            // A certificate-store configuration without a subject is rejected as invalid before
            // anything is run.
            var store = await signing.SignPackageAsync(package, Saved(new SigningConfiguration { SigningType = SigningType.Standard, CertificateType = CertificateType.CertificateStore }));

            Assert.Equal((SigningStatus.Failed, "Custom signing script failed with exit code 3: no key"), (failing.Status, failing.Message.Trim()));
            Assert.Equal(SigningStatus.Warning, silent.Status);
            Assert.Equal(SigningStatus.Skipped, none.Status);
            Assert.StartsWith("Invalid configuration: SignTool.exe is not available.", pfx.Message);
            Assert.Equal("Invalid configuration: Certificate subject is required.", store.Message);
        }
    }
}
