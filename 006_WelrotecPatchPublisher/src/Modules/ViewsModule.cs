/*
 * Registers the main window and shared controls as singletons, and forwards some interfaces to
 * those same instances so that every consumer sees one object.
 */
using Autofac;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Views;
using Welrotec.PatchPublisher.ViewModels;

namespace Welrotec.PatchPublisher.Modules;
public class ViewsModule : Module
{
	protected override void Load(ContainerBuilder builder)
	{
		builder.RegisterType<ViewResolver>().As<IViewResolver>().SingleInstance();
		builder.RegisterType<PatchPublisherTool>().SingleInstance();
		// Forwards IPatchPublisherToolView to the singleton PatchPublisherTool, so the view
		// interface and the concrete class resolve to one window.
		builder.Register((IComponentContext ctx) => ctx.Resolve<PatchPublisherTool>()).As<IPatchPublisherToolView>();
		builder.RegisterType<EditorMenuControl>().SingleInstance();
		builder.RegisterType<OutputControl>().SingleInstance();
		// IMessagePublisher resolves to the single OutputControl.
		builder.Register((IComponentContext ctx) => ctx.Resolve<OutputControl>()).As<IMessagePublisher>();
		builder.RegisterType<EditorMenuControl>().SingleInstance();
	}
}
