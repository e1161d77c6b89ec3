namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    /// <summary>
    /// A subscription request that is posted to the SVM as it stands.
    /// </summary>
    public interface ISupportPatchSubscription
    {
    }
}
