using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using System;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.API.Svm
{
	/// <summary>
	/// Defines the cache for SVM API requests.
	/// </summary>
	public interface ISvmApiCacheService
	{
		/// <summary>
		/// Checks the SVM login.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The <see cref="SvmCheckLoginResult" />.
		/// </returns>
		Task<Response<SvmCheckLoginResult>> CheckLogin(IPatchPublisherSettings settings, IProgress<ProgressData> progress);

		/// <summary>
		/// Resets the cache entry for the key.
		/// </summary>
		/// <param name="key">
		/// The cache key.
		/// </param>
		/// <returns>
		/// The result of the reset.
		/// </returns>
		bool ResetCache(string key);
	}
}
