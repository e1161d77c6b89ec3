/*
 * Tanium authorization modes. Basic is 0 and so the default.
 */
namespace Welrotec.PatchPublisher.Core.Model.Tanium
{
    public enum AuthorizationType
    {
        Basic = 0,
        Cert = 1,
    }
}
