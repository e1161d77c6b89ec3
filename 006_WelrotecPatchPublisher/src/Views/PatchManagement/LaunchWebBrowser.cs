/*
 * Runs a single sign-on login in an embedded WebBrowser and stores the resulting token in the tool
 * settings. LaunchWebBrowserForm may first end the WinINet browser session, then navigates to the
 * redirect URL. From there DocumentCompleted drives two steps. When a page carrying the web app's
 * title loads, the browser is hidden, the application URL is taken from the page address, and
 * after a five-second pause the token URI built from it is requested. When that URI loads, its
 * body is parsed as JSON and pp_token is saved before the form closes.
 */
using System;
using System.Windows.Forms;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Constants;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Properties;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class LaunchWebBrowser : Form
    {
        /// <summary>
        /// WinINet option that ends the current browser session, dropping its session cookies.
        /// </summary>
        private const int INTERNET_OPTION_END_BROWSER_SESSION = 42;
        private readonly bool isDifferentSSOUser;
        private readonly string redirectUrl;
        private readonly IMessagePublisher messagePublisher;
        private readonly IPatchPublisherSettings toolSettings;
        private readonly ILog logger;
        /// <summary>
        /// Set in the first DocumentCompleted step and read in the second to recognise the token
        /// response.
        /// </summary>
        private string applicationUrl;
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption,
                IntPtr lpBuffer, int dwBufferLength);

        public LaunchWebBrowser(IMessagePublisher _messagePublisher, IPatchPublisherSettings _toolSettings, ILog logger, string _redirectUrl, bool _isDifferentSSOUser)
        {
            InitializeComponent();
            redirectUrl = _redirectUrl;
            isDifferentSSOUser = _isDifferentSSOUser;
            messagePublisher = _messagePublisher;
            toolSettings = _toolSettings;
            this.logger = logger;
        }

        public void LaunchWebBrowserForm()
        {
            shadowBrowser.ScriptErrorsSuppressed = true;
            // The session is cleared only for a different SSO user; otherwise the existing session
            // is kept.
            if (isDifferentSSOUser)
            {
                ClearShadowBrowserSession();
            }
            shadowBrowser.Navigate(redirectUrl);
        }

        private void ClearShadowBrowserSession()
        {
            // A null handle and a zero-length buffer apply the option to WinINet as a whole, which
            // the WebBrowser control uses.
            InternetSetOption(IntPtr.Zero, INTERNET_OPTION_END_BROWSER_SESSION,
                        IntPtr.Zero, 0);
        }

        private async void shadowBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Pages matching neither check, such as intermediate login pages, fall through
                // without action.
                if (shadowBrowser.Document.Title == Constants.Constants.SVMWebAppTitle )
                {
                    shadowBrowser.Hide();
                    applicationUrl = GetApplicationUrl(e.Url.AbsoluteUri);
                    // The handler yields to the UI loop during the five-second wait instead of
                    // blocking it.
                    await Task.Delay(5000);
                    shadowBrowser.Navigate(string.Format(Constants.Constants.GetDaemonLoginTokenUriTemplate, applicationUrl));
                }
                else if (e.Url.AbsoluteUri.Equals(string.Format(Constants.Constants.GetDaemonLoginTokenUriTemplate, applicationUrl)))
                {
                    // If the body lacks pp_token, the indexer returns null and ToString throws,
                    // which the catch below logs.
                    var jo = JObject.Parse(shadowBrowser.DocumentText);
                    toolSettings.SvmToken = jo["pp_token"].ToString();
                    messagePublisher.ReportProgress("Single Sign-On Token fetched.");
                    logger.Info("Successfully authenticated SSO user and got token");
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the form stays open.
                logger.Error(ex.Message);
            }
        }
        private static bool ContainsGuidId(string url)
        {
            return Regex.IsMatch(url, Constants.Constants.GuidIdRegexPattern);
        }

        private string GetApplicationUrl(string absoluteUri)
        {                        
            // Groups[0] is the entire match, not a capture group.
            var match = Regex.Match(absoluteUri, Constants.Constants.GetApplicationUriPattern);
            if(!match.Success)
            {
                // Falls back to the configured server address when the page URL does not match the
                // pattern.
                return toolSettings.SvmServer.AbsoluteUri;
            }
            return match.Groups[0].Value;
        }
    }
}
