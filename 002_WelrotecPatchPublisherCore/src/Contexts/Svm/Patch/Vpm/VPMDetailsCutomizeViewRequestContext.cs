/*
 * Carries an int package id as Vpm_id and a Cstid string for a VPM details request. The
 * constructor sets both, and both stay writable.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm
{
    public class VPMDetailsCutomizeViewRequestContext : IVPMDetailsRequestContext
    {
        public int Vpm_id { get; set; }

        public string Cstid { get; set; }

        public VPMDetailsCutomizeViewRequestContext(int _packageId, string _cstId)
        {
            this.Vpm_id = _packageId;
            this.Cstid = _cstId;
        }
    }
}
