using TaniumPlugin.Models;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium;

namespace TaniumPlugin.Converter
{
    /// <summary>
    /// Builds tanium catalog json from SVM data
    /// </summary>
    public interface ITaniumJsonBuilder
    {
        /// <summary>
        /// Builds the tanium app data.
        /// </summary>
        /// <param name="actionData">The action data.</param>
        /// <returns>Tanium App Data</returns>
        TaniumAppData BuildTaniumAppData(TaniumActionData actionData);
    }
}
