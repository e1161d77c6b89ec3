namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    /// <summary>
    /// Less-than, greater-than, greater-than-or-equal and equal.
    /// </summary>
    public enum Comparison
    {
        LessThan = 0,
        GreaterThan = 1,
        GreaterThanOrEqualTo = 2,
        Equal = 3
    }
}
