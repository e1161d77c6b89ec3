namespace Welrotec.PatchPublisher.Core.Model.Enum
{
    /// <summary>
    /// Wsus is zero and the only member, so it is the default.
    /// </summary>
    public enum ServerType
    {
        Wsus = 0,
    }
}
