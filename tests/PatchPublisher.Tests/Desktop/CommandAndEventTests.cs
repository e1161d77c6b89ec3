/*
 * Checks the desktop program's command dispatcher, command invoker, event aggregator and memory
 * cache in isolation. Commands builds an Autofac container: the dispatcher resolves a handler by
 * the command's type, and the invoker finds a command object by its registered name. PingCommand
 * records each source it is handled with, so a test sees which calls reached it. The aggregator
 * and cache tests build their objects directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using Welrotec.PatchPublisher.Commands;
using Welrotec.PatchPublisher.Controls.Core.Cache;
using Welrotec.PatchPublisher.Controls.Core.Commands;
using Welrotec.PatchPublisher.Controls.Core.EventAggregator;
using Xunit;

namespace PatchPublisher.Tests.Desktop
{
    /// <summary>The rules of the desktop program's command dispatcher and invoker, event aggregator and memory cache.</summary>
    public class CommandAndEventTests
    {
        /// <summary>
        /// Collects the source string of every dispatch that reaches PingHandler, in call order.
        /// </summary>
        public class PingCommand : ICommand
        {
            public List<string> Calls { get; } = new List<string>();
        }

        public class PingHandler : ICommandHandler<PingCommand>
        {
            public Task HandleAsync(PingCommand command, string source)
            {
                command.Calls.Add(source);
                return Task.CompletedTask;
            }
        }

        public class FailCommand : ICommand
        {
        }

        public class FailHandler : ICommandHandler<FailCommand>
        {
            /// <summary>
            /// Yields before throwing, so the failure arrives through the returned task rather than
            /// from the call itself.
            /// </summary>
            public async Task HandleAsync(FailCommand command, string source)
            {
                await Task.Yield();
                throw new InvalidOperationException("failed: " + source);
            }
        }

        private static IContainer Commands(PingCommand ping)
        {
            var builder = new ContainerBuilder();
            // Dispatcher and invoker are single instances; handlers get a new instance per
            // resolve.
            builder.RegisterType<CommandDispatcher>().As<ICommandDispatcher>().SingleInstance();
            builder.RegisterType<CommandInvoker>().As<ICommandInvoker>().SingleInstance();
            builder.RegisterType<PingHandler>().As<ICommandHandler<PingCommand>>();
            builder.RegisterType<FailHandler>().As<ICommandHandler<FailCommand>>();
            builder.RegisterType<NoneCommandHandler>().As<ICommandHandler<NoneCommand>>();
            // The given ping instance is registered under its own type name, so invoking
            // "PingCommand" hands the handler the very object whose Calls the test reads.
            builder.RegisterInstance(ping).Named<ICommand>(nameof(PingCommand));
            builder.RegisterType<FailCommand>().Named<ICommand>(nameof(FailCommand));
            return builder.Build();
        }

        [Fact]
        public async Task DispatcherRunsTheHandlerOfTheCommandsOwnType()
        {
            var ping = new PingCommand();
            using (var container = Commands(ping))
            {
                await container.Resolve<ICommandDispatcher>().DispatchAsync(ping, "button");
                Assert.Equal(new[] { "button" }, ping.Calls);
            }
        }

        [Fact]
        public async Task DispatcherPassesTheHandlersFailureOn()
        {
            using (var container = Commands(new PingCommand()))
            {
                var error = await Assert.ThrowsAsync<InvalidOperationException>(() => container.Resolve<ICommandDispatcher>().DispatchAsync(new FailCommand(), "x"));
                // The handler's exception reaches the caller with its own type and message, not
                // wrapped.
                Assert.Equal("failed: x", error.Message);
            }
        }

        [Fact]
        public async Task DispatcherRejectsACommandWithNoHandlerAndNoCommand()
        {
            using (var container = Commands(new PingCommand()))
            {
                var dispatcher = container.Resolve<ICommandDispatcher>();
                // A command type with no registered handler throws; a null command throws
                // ArgumentNullException.
                await Assert.ThrowsAnyAsync<Exception>(() => dispatcher.DispatchAsync(new UnhandledCommand(), "x"));
                await Assert.ThrowsAsync<ArgumentNullException>(() => dispatcher.DispatchAsync(null, "x"));
            }
        }

        private class UnhandledCommand : ICommand
        {
        }

        [Fact]
        public async Task InvokerRunsTheCommandRegisteredUnderTheNameAndNothingForAnUnknownName()
        {
            var ping = new PingCommand();
            using (var container = Commands(ping))
            {
                var invoker = container.Resolve<ICommandInvoker>();
                await invoker.InvokeAsync("PingCommand", "barBtnItemSave");
                // A ribbon button whose command the program lacks runs NoneCommand: nothing happens.
                await invoker.InvokeAsync("RestartServiceCommand", "StartService");
                // A null name does nothing either, so Calls holds only the save button's source.
                await invoker.InvokeAsync(null, "none");
                Assert.Equal(new[] { "barBtnItemSave" }, ping.Calls);
            }
        }

        [Fact]
        public void AggregatorHandsAMessageToTheSubscribersOfItsTypeInOrder()
        {
            IEventAggregator aggregator = new EventAggregator();
            var seen = new List<string>();
            // Subscribers of one type are called in the order they subscribed.
            aggregator.Subscribe<string>(m => seen.Add("first " + m));
            aggregator.Subscribe<string>(m => seen.Add("second " + m));
            aggregator.Subscribe<int>(m => seen.Add("number " + m));

            aggregator.Publish("a");
            aggregator.Publish(7);
            // Nobody subscribed to this type: nothing happens.
            aggregator.Publish(2.5);

            Assert.Equal(new[] { "first a", "second a", "number 7" }, seen);
        }

        [Fact]
        public void AggregatorMatchesTheExactTypeOnly()
        {
            IEventAggregator aggregator = new EventAggregator();
            var seen = new List<object>();
            aggregator.Subscribe<object>(m => seen.Add(m));
            // A string published as string reaches no object subscriber; only Publish<object>
            // does.
            aggregator.Publish("text");
            aggregator.Publish<object>("as object");
            Assert.Equal(new object[] { "as object" }, seen);
            // Subscribing with a null handler is rejected at once.
            Assert.Throws<ArgumentNullException>(() => aggregator.Subscribe<string>(null));
        }

        [Fact]
        public void MemoryCacheKeepsAValueUntilItExpires()
        {
            IPatchPublisherMemoryCache cache = new PatchPublisherMemoryCache();
            cache.Set("login", "value", TimeSpan.FromHours(1));
            // A negative lifetime has already expired, so Get misses just as for a key that was
            // never set.
            cache.Set("old", "value", TimeSpan.FromMilliseconds(-1));
            Assert.Equal("value", cache.Get<string>("login"));
            Assert.Null(cache.Get<string>("old"));
            Assert.Null(cache.Get<string>("missing"));
            // Overwriting with null (the SVM cache's reset) reads as a miss.
            cache.Set("login", null, TimeSpan.FromHours(1));
            Assert.Null(cache.Get<string>("login"));
        }
    }
}
