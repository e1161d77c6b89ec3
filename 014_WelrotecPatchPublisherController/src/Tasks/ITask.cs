/*
 * Runs a task asynchronously, reporting string messages; one overload returns T directly, the
 * other takes ITaskData and wraps its result in Response.
 */
using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Plugin.Core;

namespace Welrotec.PatchPublisher.Controller.Tasks
{
    public interface ITask
    {
        Task<T> ExecuteTaskAsync<T>(Action<string> reportMessage);
        Task<Response<T>> ExecuteTaskAsync<T>(ITaskData data, Action<string> reportMessage);
    }
}
