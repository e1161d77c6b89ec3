/*
 * Workspace ONE authorization modes. Basic is 0 and so the default.
 */
namespace Welrotec.PatchPublisher.Core.Model.Ws1
{
    public enum AuthorizationType
    {
        Basic = 0,
        Cert = 1,
    }
}
