namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    /// <summary>
    /// There is no equality member, only less-than, greater-than and greater-than-or-equal.
    /// </summary>
    public enum Comparison
    {
        LessThan = 0,
        GreaterThan = 1,
        GreaterThanOrEqualTo = 2
    }
}
