using Microsoft.UpdateServices.Administration;

namespace Welrotec.PatchPublisher.Controller.SPS
{
    // Protected constructor and virtual save function to enable mocking in test
    // Isolated SoftwareDistributionPackage needed to test rule creation and to have clean rule creation : UpdateServices.Administration cannot be referenced from Controller.Tests
    // To do that, we need to isolate the only part of the class that uses UpdateServices.Administration.
    // Moreover, the rule creation depends only on Core.Cache.IFileCacheEntry and Core.INLMData.
    internal class SdpWriter
    {
        /// <summary>
        /// Stays null in instances made with the protected constructor, so Save must be overridden
        /// in such mocks.
        /// </summary>
        private readonly SoftwareDistributionPackage Sdp;

        #pragma warning disable CC0164 // Not needed, used for mocking in tests
        protected SdpWriter() { /* return empty SdpWriter for test mock */ }
        #pragma warning restore CC0164

        public SdpWriter(SoftwareDistributionPackage sdp)
        {
            Sdp = sdp;
        }

        /// <summary>
        /// Virtual so tests can replace writing to disk.
        /// </summary>
        public virtual void Save(string packageFile)
        {
            Sdp.Save(packageFile);
        }
    }
}
