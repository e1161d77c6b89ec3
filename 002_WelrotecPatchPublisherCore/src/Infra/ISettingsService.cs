/*
 * Loads the publisher settings asynchronously. Saving is synchronous and reports success as a
 * bool.
 */
using Welrotec.PatchPublisher.Core.Settings;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Core.Infra
{
    public interface ISettingsService
    {
        Task<IPatchPublisherSettings> GetSettingsAsync();
        
        bool SaveSettings(IPatchPublisherSettings preferences);
    }
}
