/*
 * Basic or certificate authentication. Basic is 0 and so the default.
 */
namespace Welrotec.PatchPublisher.Core.Model.Enum
{
    public enum AuthenticationType
    {
        Basic = 0,
        Certificate = 1,
    }
}
