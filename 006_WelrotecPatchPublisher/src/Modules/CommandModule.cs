/*
 * Registers the command infrastructure with Autofac: the dispatcher and invoker as shared
 * singletons, plus handler and command types discovered by scanning the assembly that contains
 * Program.
 */
using Welrotec.PatchPublisher.Commands;
using System.Reflection;
using Autofac;
using Welrotec.PatchPublisher.Controls.Core.Commands;

namespace Welrotec.PatchPublisher.Modules;
public class CommandModule : Autofac.Module
{
	protected override void Load(ContainerBuilder builder)
	{
		Assembly executingAssembly = typeof(Program).Assembly;
		builder.RegisterType<CommandDispatcher>().As<ICommandDispatcher>().SingleInstance();
		builder.RegisterAssemblyTypes(executingAssembly).AsClosedTypesOf(typeof(ICommandHandler<>));
		builder.RegisterType<CommandInvoker>().As<ICommandInvoker>().SingleInstance();
		// Each type whose name ends in "Command" is keyed by its short type name, so a class named
		// SaveCommand is resolved as the ICommand named "SaveCommand".
		builder.RegisterAssemblyTypes(executingAssembly).Where((System.Type t) => t.Name.EndsWith("Command")).Named<ICommand>((System.Type t) => t.Name);
	}
}
