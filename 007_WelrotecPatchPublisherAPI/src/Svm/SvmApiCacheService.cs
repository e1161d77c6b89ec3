/*
 * Answers login checks by handing them to the injected ISvmService, and offers a cache reset that
 * holds no state.
 */
using System;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.API.Svm
{
    public class SvmApiCacheService : ISvmApiCacheService
    {
        private readonly ISvmService svmService;

        public SvmApiCacheService( ISvmService svmService)
        {
            this.svmService = svmService;
        }
        public async Task<Response<SvmCheckLoginResult>> CheckLogin(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            // The SVM service's response is returned unchanged, progress reporting included.
            return await svmService.GetConfigureViewDataFromSvm(settings, progress);
        }
     
        public bool ResetCache(string key)
        {
            // The key is ignored and nothing is cleared; every call returns true.
            return true;
        }
    }
}
