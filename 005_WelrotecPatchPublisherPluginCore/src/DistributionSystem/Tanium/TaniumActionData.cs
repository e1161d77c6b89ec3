/*
 * Tanium action inputs: the IActionData values set by the constructor, plus FileId, FileSize and
 * RevisedSha256Hash. The constructor leaves these three at null, 0 and null, and their public
 * setters let a caller fill them in later on the same object that carries the file and token.
 */
using System;
using System.Threading;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.Utilities;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium
{
	public class TaniumActionData : IActionData
	{
		public IFileCacheEntry File { get; set; }
		public string Data { get; }
		public Guid TransactionId { get; }
		public CancellationToken CancellationToken { get; }
		public Action<string> ProgressReport { get; }
		public string FileId { get; set; }
		public Int64 FileSize { get; set; }
		public string RevisedSha256Hash { get; set; }

		public TaniumActionData(IFileCacheEntry file,
										string data,
										Guid transactionId,
										CancellationToken token,
										Action<string> progressReport)
		{
			File = file;
			Data = data;
			TransactionId = transactionId;
			CancellationToken = token;
			ProgressReport = progressReport;
		}
	}
}
