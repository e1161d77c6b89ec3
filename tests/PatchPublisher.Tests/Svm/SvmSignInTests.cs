/*
 * Tests signing in to the SVM test host on port 80 in four ways: with user and password, with
 * single sign-on, by token status, and by signing in again after a 401 answer. Site builds the
 * connection as the settings page does, from the host name alone and with an empty proxy. The 401
 * test also checks that the tool stores the session token, refresh token and daemon id it receives
 * in the shared Settings object. It then checks that the tool replaces the session token once the
 * host expires it.
 */
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Xunit;

namespace PatchPublisher.Tests.Svm
{
    /// <summary>
    /// Signing in as the settings page does: the tool builds the address from the host name alone
    /// (http or https by "Use SSL", default port), so the SVM stand-in listens on port 80 here.
    /// </summary>
    [Collection("SettingsFile")]
    public class SvmSignInTests : SvmTestBase
    {
        public SvmSignInTests() : base(svmPort: 80) { }

        /// <summary>
        /// Only the user and password vary between tests; the host, both flags and the empty proxy
        /// with port 0 are fixed.
        /// </summary>
        private static SvmTestConnectionContext Site(string user, string password) =>
            new SvmTestConnectionContext(new ConnectionData("127.0.0.1", user, password, false, true), new ConnectionProxy("", 0, "", ""));

        [Fact]
        public async Task TestConnectionGivesTheAccountTokenAndRefusesAWrongPassword()
        {
            var good = await Svm.TestSvmConnection(Site("admin@example.test", "Passw0rd!"), Progress);
            var bad = await Svm.TestSvmConnection(Site("admin@example.test", "wrong"), Progress);

            Assert.Equal(AdminUid, good.Data);
            Assert.Null(bad.Data);
            Assert.Equal("Invalid username or password.", bad.Error.Message);
            // Messages collects the progress text. The logged token must show only its leading
            // characters, with the rest replaced by asterisks.
            Assert.Contains("Token fetched: 5d41402abc4b******************** ", Messages);
        }

        [Fact]
        public async Task SsoLoginGivesTheIdentityProviderAddressForSsoUsersOnly()
        {
            // The user name is passed URL-encoded, with %40 for the at sign. The error text below
            // shows it decoded.
            var sso = await Svm.PostSSOLogin(Site("", ""), new SSOLoginRequestContext("sso.user%40example.test"), Progress);
            var plain = await Svm.PostSSOLogin(Site("", ""), new SSOLoginRequestContext("admin%40example.test"), Progress);

            Assert.Equal("http://127.0.0.1:80/csi/sso/idp?user=sso.user%40example.test", sso.Data);
            Assert.Equal("No single sign-on account found for 'admin@example.test'.", plain.Error.Message);
        }

        [Fact]
        public async Task TokenStatusIsActiveForTheAccountTokenOnly()
        {
            Assert.True((await Svm.CheckSvmTokenStatus(Settings, Progress)).Data);
            // A settings object carrying an unknown token must read as inactive.
            Assert.False((await Svm.CheckSvmTokenStatus(new PatchPublisherSettings { SvmServer = Hosts.SvmUri, SvmToken = "not-a-token" }, Progress)).Data);
        }

        [Fact]
        public async Task A401SignsInAgainWithTheAccountTokenAndRepeatsTheCall()
        {
            // Makes the host refuse the account token on data calls with 401. The tool must then
            // sign in for a session token and repeat the site read.
            Hosts.Svm.RequireTempToken = true;

            var sites = await Svm.GetSiteDataFromSvm<ProductHost>(Settings, Progress);

            // Total is compared here as the string "2", unlike the integer totals of the patch
            // grids.
            Assert.Equal("2", sites.Data.Data.Total);
            Assert.False(string.IsNullOrEmpty(Settings.TempToken));
            Assert.False(string.IsNullOrEmpty(Settings.RefreshToken));
            Assert.Equal("1", Settings.DaemonId);

            // An expired session token: the next call refreshes it with the refresh token.
            var first = Settings.TempToken;
            // After the host expires its sessions, the next read must still return both rows, and
            // it must leave a different session token in Settings.
            Hosts.Svm.ExpireSessions();
            Assert.Equal(2, (await Svm.GetSiteDataFromSvm<ProductHost>(Settings, Progress)).Data.Data.Rows.Count);
            Assert.NotEqual(first, Settings.TempToken);
        }
    }
}
