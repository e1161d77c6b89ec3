/*
 * Starts or restarts the Windows service named by Constants.ServiceName and, once it reports
 * Running, sends it the PollTasksNow custom command. A stopped service is started; a running one
 * is stopped, awaited and started again. A polling loop then waits out StartPending in steps of
 * Constants.WaitingMilliseconds, for at most MaxLimit refreshes. Data is true only after the poll
 * command was sent, and errorMessage and DelayCounter are instance state kept between calls.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
	public class RestartDaemonServiceTask
	{
		public string errorMessage;
		/// <summary>
		/// Caps the number of StartPending polls and also scales the stop timeout below.
		/// </summary>
		public int MaxLimit = 5;
		public int DelayCounter;

		public async Task<Response<bool>> ExecuteTaskAsync(Action<string> reportMessage)
		{
			try
			{
				reportMessage("Restarting Daemon service.");
				var result = await RestartDaemonService(reportMessage); ;
				reportMessage(result.Data ? $"Restarted {Constants.ServiceName} successfully." : "Service restart is in-progress.");
				return result;
			}
			catch (Exception exception)
			{
				return new Response<bool>(false) { Error = new Core.Error { Exception = exception, Message = exception.Message } };
			}
		}

		private async Task<Response<bool>> RestartDaemonService(Action<string> reportMessage)
		{
			try
			{
				var service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName.Equals(Constants.ServiceName));
				if (service == null)
				{
					var result = "ERROR: " + Constants.ServiceName + " is not installed.";
					reportMessage(result);
					return new Response<bool>(false) { Error = new Core.Error { Message = result } };
				}

				if (service.Status != ServiceControllerStatus.Running)
				{
					reportMessage("Service is not running. Starting the service...");
					service.Start();
					await Task.Delay(Constants.WaitingMilliseconds);
				}
				else
				{
					reportMessage("Service is already running. Restarting the service...");
					service.Stop();
					// The stop wait is bounded at WaitingMilliseconds times (MaxLimit + 1), six
					// intervals with the default of 5. If the service has not stopped by then,
					// WaitForStatus throws a timeout exception, and the catch below turns it into
					// a false Response.
					await Task.Run(() => service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds((double)Constants.WaitingMilliseconds * (MaxLimit + 1))));
					service.Start();
					await Task.Delay(Constants.WaitingMilliseconds);
				}

				// Re-reads the service list so the status checked next reflects the state after
				// the start, not the snapshot taken before it.
				service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName.Equals(Constants.ServiceName));

				while (service?.Status == ServiceControllerStatus.StartPending)
				{
					await Task.Delay(Constants.WaitingMilliseconds);
					service?.Refresh();
					DelayCounter++;
					// Example: with MaxLimit 5 and the service in StartPending throughout, the
					// loop refreshes five times and stops, leaving the checks below to classify
					// the status.
					if (service?.Status == ServiceControllerStatus.Running || DelayCounter == MaxLimit)
					{
						DelayCounter = 0;
						break;
					}
				}
				if (service?.Status == ServiceControllerStatus.Running)
				{
					reportMessage("Service restarted successfully. Polling for tasks now...");
					await Task.Run(() => service.ExecuteCommand((int)CustomCommand.PollTasksNow));
					reportMessage("Tasks polled successfully.");
					return new Response<bool>(true);
				}
				if (service?.Status == ServiceControllerStatus.StartPending)
				{
					errorMessage = string.Format("Service restart is in-progress {0}.", service?.Status);
				}
				else
				{
					errorMessage = string.Format("Unable to restart service due to {0}", service?.Status);
				}
				Logging.Logging.Logger.Error(errorMessage);
				return new Response<bool>(false) { Error = new Core.Error { Message = errorMessage } };
			}
			catch (Exception ex)
			{
				Logging.Logging.Logger.LogException(ex);
				return new Response<bool>(false) { Error = new Core.Error { Exception = ex, Message = ex.Message } };
			}
		}
	}
}
