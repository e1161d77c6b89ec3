/*
 * Wraps another ISvmApiCacheService and keeps successful login checks in the shared memory cache,
 * so repeat calls skip the wrapped service for up to twelve hours. ResetCache overwrites any entry
 * by key; when given the CheckLogin key, it makes the next CheckLogin go back to the wrapped
 * service.
 */
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core.Cache;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using System;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Services.SVM
{
    public class SvmApiCacheServiceDecorator : ISvmApiCacheService
    {
        private readonly ISvmApiCacheService svmService;
        private readonly IPatchPublisherMemoryCache memoryCache;

        public SvmApiCacheServiceDecorator(
            ISvmApiCacheService svmService,
            IPatchPublisherMemoryCache memoryCache)
        {
            this.svmService = svmService;
            this.memoryCache = memoryCache;
        }

        public async Task<Response<SvmCheckLoginResult>> CheckLogin(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            // The key is only the method name, so a cached result is returned whatever settings
            // are passed, and nothing is reported to progress on a hit.
            var checkLoginResult = memoryCache.Get<SvmCheckLoginResult>(nameof(CheckLogin));

            if (checkLoginResult is not null)
                return new Response<SvmCheckLoginResult>(checkLoginResult);

            var result = await svmService.CheckLogin(settings, progress);

            // Only a successful response whose payload also reports Success is stored; failed
            // checks are returned uncached, so each retry reaches the service.
            if (result.IsSuccess && result.Data.Success)
                memoryCache.Set(nameof(CheckLogin), result.Data, TimeSpan.FromHours(12));

            return result;
        }

        /// <summary>
        /// Remove the cached entry value associated with the speicified key.
        /// </summary>
        public bool ResetCache(string key)
        {
            try
            {
                // Stores null for one hour instead of removing the entry; CheckLogin treats a null
                // value as a miss.
                memoryCache.Set(key, null, TimeSpan.FromHours(1));
                return true;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                return false;
            }
        }
    }//~ end-of-ISvmApiCacheService

}//~ end-of-namespace
