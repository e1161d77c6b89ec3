/*
 * WSUS action inputs: besides the IActionData values it carries a second cache entry, SdpFile, and
 * a timestamp URL, all set by the constructor in that argument order. File and SdpFile can be
 * replaced later; RemoveCacheEntries, a Guid callback, is not set by the constructor and stays
 * null until assigned.
 */
using System;
using System.Threading;
using Welrotec.PatchPublisher.Core.Cache;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Wsus
{
	public class WsusActionData : IActionData
	{
		public IFileCacheEntry File { get; set; }
		public IFileCacheEntry SdpFile { get; set; }
		public string Data { get; }
		public string TimeStampUrl { get; }

		public Guid TransactionId { get; }
		public CancellationToken CancellationToken { get; }
		public Action<string> ProgressReport { get; }
		public Action<Guid> RemoveCacheEntries { get; set; }

		public WsusActionData(IFileCacheEntry file, IFileCacheEntry sdpfile, string data, string timestampurl, Guid transactionId, CancellationToken token, Action<string> progressReport)
		{
			 File = file;
			 SdpFile = sdpfile;
			 Data = data;
			 TimeStampUrl = timestampurl;
			 TransactionId = transactionId;
			 CancellationToken = token;
			 ProgressReport = progressReport;
		}
	}
}
