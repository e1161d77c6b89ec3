/*
 * Signs a package's file through ExternalFileSigner and returns the signed file's path wrapped in
 * a Response, turning every failure into a response with null data.
 */
using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Controller.Signing;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Exceptions;
using Welrotec.PatchPublisher.Core.Infra.Signing;


namespace Welrotec.PatchPublisher.Controller.Tasks.Sign
{
    public class FileSigningNonPluginTask
    {
        public async Task<Response<string>> ExecuteTaskAsync(Guid packageId)
        {
            try
            {
                // SignFile rethrows any signing failure as WorkExecutionException, which the catch
                // below swallows, so callers see failure only as null data with no Error set.
                var signedFilePath = await SignFile(packageId);
                return new Response<string>(signedFilePath);
            }
            catch(Exception)
            {
                return new Response<string>(null);
            }
        }

        private async Task<string> SignFile(Guid packageGuid)
        {
            try
            {
                // Task.Run moves the synchronous GetNewSignedFile call off the calling thread so
                // it can be awaited.
                var signedFile = await Task.Run<ISignedFile>(() => new ExternalFileSigner(null).GetNewSignedFile(packageGuid));
                return signedFile.Path;
            }
            catch (Exception ex)
            {
                throw new WorkExecutionException(ex.Message, ex);
            }
        }
    }
}
