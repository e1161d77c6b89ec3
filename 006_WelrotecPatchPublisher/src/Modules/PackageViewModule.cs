/*
 * Registers the application's page controls with Autofac as IView services, each under a string
 * name that matches its class name. Consumers pick a page by passing that name, not the type, so
 * renaming a class does not change its key; the name string must be changed separately. Every
 * control is SingleInstance, so a page is built once per container and the same instance, with its
 * state, is handed back each time that name is requested.
 */
using Welrotec.PatchPublisher.Views.PatchManagement;
using Welrotec.PatchPublisher.Views;
using Autofac;

namespace Welrotec.PatchPublisher.Modules;
public class PackageViewModule : Module
{
	protected override void Load(ContainerBuilder builder)
	{
		// The key is a plain string, so any lookup must use exactly this text, including case; a
		// misspelled name finds no registration rather than failing at compile time.
		builder.RegisterType<StartPageControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("StartPageControl").SingleInstance();
		builder.RegisterType<ToolSettingsControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("ToolSettingsControl").SingleInstance();
		builder.RegisterType<DistributionSystemsControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("DistributionSystemsControl").SingleInstance();
		builder.RegisterType<ServiceConnectionsControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("ServiceConnectionsControl").SingleInstance();
		builder.RegisterType<DigitalSigningControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("DigitalSigningControl").SingleInstance();
		builder.RegisterType<SpsPatchViewControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("SpsPatchViewControl").SingleInstance();
		builder.RegisterType<VendorPatchViewControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("VendorPatchViewControl").SingleInstance();
		builder.RegisterType<TemplatePatchViewControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("TemplatePatchViewControl").SingleInstance();
		builder.RegisterType<AgentDeploymentViewControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("AgentDeploymentViewControl").SingleInstance();
		builder.RegisterType<StartPageControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("StartPageControl").SingleInstance();
		builder.RegisterType<BringYourOwnPatchViewControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("BringYourOwnPatchViewControl").SingleInstance();
		builder.RegisterType<PatchDeploymentViewControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("PatchDeploymentViewControl").SingleInstance();
		builder.RegisterType<HostsPatchViewControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("HostsPatchViewControl").SingleInstance();
		// Registrations run in order inside one Load call, so a name registered more than once
		// resolves to the last registration made for it.
		builder.RegisterType<CreateCustomRulesViewControl>().Named<Welrotec.PatchPublisher.ViewModels.IView>("CreateCustomRulesViewControl").SingleInstance();
	}
}
