namespace Welrotec.PatchPublisher.Core.Model.Enum
{
    /// <summary>
    /// Wsus is zero, so it is the default. CM: what the daemon's WSUS API reports.
    /// </summary>
    public enum ServerType
    {
        Wsus = 0,
        CM = 1,
    }
}
