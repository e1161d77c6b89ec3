namespace Welrotec.PatchPublisher
{
    using Core.Settings;
    using DevExpress.XtraEditors;

    /// <summary>
    /// IViewResolver
    /// </summary>
    public interface IViewResolver
    {
        /// <summary>
        /// Resolves a view by its control name.
        /// </summary>
        /// <param name="controlName">control name</param>
        /// <param name="settings">IPatchPublisherSettings</param>
        /// <returns>XtraUserControl</returns>
        XtraUserControl Resolve(string controlName, IPatchPublisherSettings settings = null);
    }
}
