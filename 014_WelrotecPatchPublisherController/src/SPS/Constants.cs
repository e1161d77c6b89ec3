/*
 * Fixed vendor, product and custom-package names; consts compile into each caller.
 */
namespace Welrotec.PatchPublisher.Controller.SPS
{
    public static class Constants
    {
        public const string WsusVendorOverride = "Galmevik";
        public const string WsusProductOverride = "Welrotec Packages";
        public const string WsusCustomPackage = "Custom Package";
    }
}
