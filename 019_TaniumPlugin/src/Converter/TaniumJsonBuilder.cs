using TaniumPlugin.Extensions;
using TaniumPlugin.Models;
using System.IO;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium;
using System;

namespace TaniumPlugin.Converter
{
    /// <summary>
    /// Svm to tanium catalog json converter
    /// </summary>
    public class TaniumJsonBuilder : ITaniumJsonBuilder
    {
        /// <summary>
        /// Stored for later use; it may be null because the constructor parameter defaults to null.
        /// </summary>
        private readonly IServiceProvider _services;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="services"></param>
        public TaniumJsonBuilder(System.IServiceProvider services = null)
        {
            // No null check, so code that reads _services must allow for a missing provider.
            _services = services;
        }

        /// <summary>
        /// Builds the catalog json.
        /// </summary>
        /// <param name="actionData">The action data holding the package file and the SVM task data.</param>
        /// <returns>Tanium App Data</returns>
        public TaniumAppData BuildTaniumAppData(TaniumActionData actionData)
        {
            // PackageFilePath is set from actionData.File.LocalPath, the same path
            // GetTaniumAppData uses for the file name, so both see one package; unparsable
            // actionData.Data fails with NullReferenceException in GetSvmData.
            return JsonHelper.GetSvmData(actionData.File.LocalPath,actionData.Data).GetTaniumAppData(actionData);
        }
    }
}
