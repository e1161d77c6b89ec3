using System.Threading.Tasks;
using IntuneMacPlugin.Models;

namespace IntuneMacPlugin.Lob
{
    /// <summary>Creates a line-of-business app in Intune with its content; null when that failed.</summary>
    public interface ILobApplicationPublisher
    {
        Task<Response> CreateAsync(IntuneMacMobileApp application);
    }
}
