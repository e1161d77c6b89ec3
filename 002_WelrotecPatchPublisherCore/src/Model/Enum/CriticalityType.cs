namespace Welrotec.PatchPublisher.Core.Model.Enum
{
    /// <summary>
    /// SVM criticality levels as sent on the wire: 1 is the most critical.
    /// </summary>
    public enum CriticalityType
    {
        ExtremelyCritical = 1,
        HighlyCritical = 2,
        ModeratelyCritical = 3,
        LessCritical = 4,
        NotCritical = 5
    }
}
