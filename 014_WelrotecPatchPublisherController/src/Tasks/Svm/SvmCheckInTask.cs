/*
 * Forces an immediate check-in by sending the PollTasksNow custom command to the Windows service
 * named by Constants.ServiceName. The service must be installed and already Running; otherwise an
 * error message is reported, a false Response is returned and no start is attempted. Data is true
 * once the command has been sent.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
	public class SvmCheckInTask
	{
		public async Task<Response<bool>> ExecuteTaskAsync(Action<string> reportMessage)
		{
			try
			{
				reportMessage("Force check-in started.");
				var result = await DoForceCheckIn(reportMessage);
				// Reported whether or not the check-in succeeded; callers learn the outcome from
				// the returned Response.
				reportMessage("Finished force check-in.");
				return result;
			}
			catch (Exception exception)
			{
				return new Response<bool>(false) { Error = new Core.Error { Exception = exception, Message = exception.Message } };
			}
		}

		private async Task<Response<bool>> DoForceCheckIn(Action<string> reportMessage)
		{
			try
			{
				var service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == Constants.ServiceName);
				if (service == null)
				{
					var result = "ERROR: " + Constants.ServiceName + " is not installed.";
					reportMessage(result);
					return new Response<bool>(false) { Error = new Core.Error { Message = result } };
				}

				if (service.Status != ServiceControllerStatus.Running)
				{
					var result = "ERROR: PollTasksNow only supported when the service is running.";
					reportMessage(result);
					return new Response<bool>(false) { Error = new Core.Error { Message = result } };
				}

				reportMessage("Executing the command: PollTasksNow");
				await Task.Run(() => service.ExecuteCommand((int)CustomCommand.PollTasksNow));
			}
			catch (Exception ex)
			{
				// Unlike the restart task, this method does not log exceptions; it only returns
				// them in the Error.
				return new Response<bool>(false) { Error = new Core.Error { Exception = ex, Message = ex.Message } };
			}
			return new Response<bool>(true);
		}
	}
}
