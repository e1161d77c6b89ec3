/*
 * Registers the application services with Autofac, nearly all as container-wide singletons behind
 * their interfaces. Any class that depends on one of these interfaces therefore shares a single
 * instance with every other consumer, including any state that instance holds, such as the memory
 * cache.
 */
using Welrotec.PatchPublisher.Controls.Core.Cache;
using Welrotec.PatchPublisher.Logging;
using Autofac;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Patch;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.Services.SVM;

namespace Welrotec.PatchPublisher.Modules;
public class ServiceModule : Module
{
	protected override void Load(ContainerBuilder builder)
	{
		builder.RegisterType<PatchPublisherToolService>().As<IPatchPublisherToolService>().SingleInstance();
		builder.RegisterType<API.Svm.SvmService>().As<ISvmService>().SingleInstance();
		builder.RegisterType<PatchPublisherMemoryCache>().As<IPatchPublisherMemoryCache>().SingleInstance();
		builder.RegisterType<SvmApiCacheService>().As<Welrotec.PatchPublisher.API.Svm.ISvmApiCacheService>().SingleInstance();
		// Resolving ISvmApiCacheService returns a SvmApiCacheServiceDecorator that wraps the
		// SvmApiCacheService registered just above; the decorator has to be registered after that
		// base service.
		builder.RegisterDecorator<SvmApiCacheServiceDecorator, Welrotec.PatchPublisher.API.Svm.ISvmApiCacheService>();
		builder.RegisterType<DistributionService>().As<IDistributionService>().SingleInstance();
		builder.RegisterType<Welrotec.PatchPublisher.Controls.Core.EventAggregator.EventAggregator>().As<Welrotec.PatchPublisher.Controls.Core.EventAggregator.IEventAggregator>().SingleInstance();
		// Not SingleInstance: the lambda reads the static Logging.Logger property on every
		// resolve, so each consumer receives whatever object that property holds at that moment.
		builder.Register((IComponentContext ctx) => Welrotec.PatchPublisher.Logging.Logging.Logger).As<ILog>();
		builder.RegisterType<MessageBoxService>().As<IMessageBoxService>().SingleInstance();
		builder.RegisterType<ToolUpgradeService>().As<IToolUpgradeService>().SingleInstance();
		builder.RegisterType<FileService>().As<Welrotec.PatchPublisher.Core.Infra.IFileService>().SingleInstance();
		builder.RegisterType<SettingsService>().As<Welrotec.PatchPublisher.Core.Infra.ISettingsService>().SingleInstance();
	}
}
