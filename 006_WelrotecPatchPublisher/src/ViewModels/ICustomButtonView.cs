namespace Welrotec.PatchPublisher.ViewModels
{
    using System.Collections.Generic;

    /// <summary>
    /// ICustomButtonView
    /// </summary>
    public interface ICustomButtonView
    {
        /// <summary>
        /// GetBarButtonItemNames
        /// </summary>
        /// <returns>bar button item names and a flag</returns>
        KeyValuePair<IEnumerable<string>, bool> GetBarButtonItemNames();
    }
}
