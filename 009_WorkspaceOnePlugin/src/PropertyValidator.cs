/*
 * Checks a package JSON document. All top-level mandatory properties must be non-empty, and then
 * the first SupportedModels entry is checked the same way. Any failure surfaces as an exception
 * and stops the remaining checks.
 */
using System.Linq;
using WorkspaceOnePlugin.Models;
using static WorkspaceOnePlugin.Helpers.Utilities;

namespace WorkspaceOnePlugin
{
    //This class will validate package json file
    // and return error if any data is missing
    internal class PropertyValidator
    {
        #region Private Members

        private readonly string _packageJson;

        #endregion

        #region ctor

        internal PropertyValidator(string packageJson)
        {
            _packageJson = packageJson;
        }
        #endregion

        internal void Validate()
        {
            ValidateMandatoryProperties();

            ValidateSupportedModels();
        }

        #region private methods

        private void ValidateMandatoryProperties()
        {
            var workspaceOneMandatoryProperties = GetJsonData<WorkSpaceOneMandatoryProperties>(_packageJson);
            HasValidData(workspaceOneMandatoryProperties);
        }

        private void ValidateSupportedModels()
        {
            // A missing SupportedModels node fails here, and an empty Model list makes First
            // throw, so at least one model is required.
            var deviceSupportedModels = GetJsonData<SupportedModels>(_packageJson, "SupportedModels").Model;
            HasValidData(deviceSupportedModels.First());
        }

        #endregion
    }
}
