namespace Welrotec.PatchPublisher.Views
{
    /// <summary>
    /// ElementSelectionChanged
    /// </summary>
    /// <param name="controlName">control name</param>
    public delegate void ElementSelectionChanged(string controlName);
}
