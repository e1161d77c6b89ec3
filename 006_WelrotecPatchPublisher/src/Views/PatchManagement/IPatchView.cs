namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    using Core.Model.Patch;

    /// <summary>
    /// IPatchView
    /// </summary>
    public interface IPatchView
    {
        /// <summary>
        /// ViewType.
        /// </summary>
        PatchViewType ViewType { get; }

        /// <summary>
        /// Selected Application
        /// </summary>
        object RowSelected { get; set; }       
    }
}
