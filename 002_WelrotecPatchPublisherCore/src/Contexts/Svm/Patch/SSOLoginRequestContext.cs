/*
 * Carries the username for an SSO login request.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class SSOLoginRequestContext : ISSOLoginRequestContext
    {
        public string Sso_Username { get; set; }

        public SSOLoginRequestContext(string sso_username)
        {
            Sso_Username = sso_username;
        }
    }
}
