using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Settings;
using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;

namespace Welrotec.PatchPublisher.Controller.Actions.Signing
{
    /// <summary>
    /// Interface Signing Action.
    /// </summary>
    public interface IFileSigningAction
    {
        /// <summary>
        /// Signs the file.
        /// </summary>
        /// <returns>Response result.</returns>
        Task<Response<string>> SignFile(Guid packageId);
    }
}
