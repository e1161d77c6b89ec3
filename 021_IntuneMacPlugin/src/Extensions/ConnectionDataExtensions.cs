/*
 * Turns stored distribution-system and action records, whose Data property holds JSON text, into
 * typed values. ToIntuneDeploymentData deserializes that JSON into an IntuneDistributionSystem and
 * copies the client credentials and tenant into an IntuneMacDeploymentData. GetVendorPatchModuleId
 * reads one property from the action JSON dynamically.
 */
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using IntuneMacPlugin.Authentication;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Extensions;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace IntuneMacPlugin.Extensions
{
    public static class ConnectionDataExtensions
    {
        public static IntuneMacDeploymentData ToIntuneDeploymentData(this IDistributionSystemData data)
        {
            IntuneDistributionSystem intuneData = JsonConvert.DeserializeObject<IntuneDistributionSystem>(data.Data);
            intuneData.ThrowIfNull("Unable to cast object.");

            return new IntuneMacDeploymentData
            {
                ClientId = intuneData.ClientId,
                ClientSecret = intuneData.ClientSecret,
                TenantId = intuneData.TenantId,
                IntuneObjectIds = intuneData.ObjectIds?.Split(',')?.ToList()
            };

        }
        public static string GetVendorPatchModuleId(this IntuneActionData actionData)
        {
            dynamic jObj = JObject.Parse(actionData.Data);
            return jObj.VendorPatchModuleId;
        }
    }
}
