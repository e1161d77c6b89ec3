using System;
using System.Threading.Tasks;
using Autofac;
using Welrotec.PatchPublisher.Commands;

namespace Welrotec.PatchPublisher.Controls.Core.Commands
{
    /// <summary>A command; its handler is the ICommandHandler of its own type.</summary>
    public interface ICommand
    {
    }

    public interface ICommandHandler<in T> where T : ICommand
    {
        Task HandleAsync(T command, string source);
    }

    public interface ICommandDispatcher
    {
        Task DispatchAsync(ICommand command, string source);
    }

    /// <summary>
    /// Runs a command through the one handler registered for the command's own type. A command
    /// with no handler is an error (the container reports it).
    /// </summary>
    public class CommandDispatcher : ICommandDispatcher
    {
        private readonly ILifetimeScope scope;

        public CommandDispatcher(ILifetimeScope scope)
        {
            this.scope = scope;
        }

        public Task DispatchAsync(ICommand command, string source)
        {
            if (command == null)
                throw new ArgumentNullException(nameof(command));
            var handlerType = typeof(ICommandHandler<>).MakeGenericType(command.GetType());
            var handler = scope.Resolve(handlerType);
            try
            {
                return (Task)handlerType.GetMethod("HandleAsync").Invoke(handler, new object[] { command, source });
            }
            catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}

namespace Welrotec.PatchPublisher.Commands
{
    using Welrotec.PatchPublisher.Controls.Core.Commands;

    /// <summary>
    /// Builds the command registered under the given name (its class name) and dispatches it; a
    /// name with no command (a ribbon button whose command this program lacks) runs NoneCommand.
    /// </summary>
    public class CommandInvoker : ICommandInvoker
    {
        private readonly ILifetimeScope scope;
        private readonly ICommandDispatcher dispatcher;

        public CommandInvoker(ILifetimeScope scope, ICommandDispatcher dispatcher)
        {
            this.scope = scope;
            this.dispatcher = dispatcher;
        }

        public Task InvokeAsync(string name, string source)
        {
            var command = !string.IsNullOrEmpty(name) && scope.TryResolveNamed(name, typeof(ICommand), out var found)
                ? (ICommand)found
                : new NoneCommand();
            return dispatcher.DispatchAsync(command, source);
        }
    }
}
