/*
 * Sets up the daemon's dependency container by registering, for each service interface, a factory
 * that receives the provider. Some factories resolve other registrations: the package signing
 * service is built from the certificate and sign-tool services, and the file signer from the
 * signing service. The HTTP handler reads settings to optionally pin a server certificate file.
 * The update-server and WSUS API factories share one URI lookup, which either reads the WSUS
 * distribution system from settings or uses a test override. The constructor ends by resolving the
 * configured event listener, so it exists once the provider is built.
 */
using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Controller.Services.Signing;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Services.Signing;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Cache;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Intune;
using Welrotec.PatchPublisher.Daemon.BigFix;
using Welrotec.PatchPublisher.Daemon.SPS;
using Welrotec.PatchPublisher.Daemon.Svm;
using Welrotec.PatchPublisher.Daemon.Wsus;
using Welrotec.PatchPublisher.Daemon.WorkspaceOne;
using Welrotec.PatchPublisher.Daemon.DistributionSystems.ConfgiMgr;
using Welrotec.PatchPublisher.Daemon.DistributionSystems.Tanium;
using Microsoft.UpdateServices.Administration;
using System;
using System.Net.Http;
using System.Security.Principal;
using System.Threading;

namespace Welrotec.PatchPublisher.Daemon
{
    public class DaemonServiceProvider : ServiceProvider
    {
        public DaemonServiceProvider(CancellationToken cancel)
        {
            // Registers the token itself, so services created later can resolve the daemon's
            // shutdown token.
            Register(cancel);
            Register<IPatchPublisherSettings>(DaemonSettings.LoadSettings);
            Register<IDaemonConfig>(DaemonConfig.Load);
            Register<ISvmApi>(sp => new SvmApi(sp));
            Register<IWsusApi>(GetWsusApi);
            Register<HttpMessageHandler>(GetHttpMessageHandler);
            Register<IFileCache>(sp => new DaemonFileCache(sp));
            Register<ICertificateService>(sp => new CertificateService());
            Register<ISignToolService>(sp => new SignToolService());
            Register<IPackageSigningService>(sp => {
                var cert = sp.GetService<ICertificateService>();
                var signTool = sp.GetService<ISignToolService>();
                return new PackageSigningService(cert, signTool);
            });
            Register<IFileSigner>(sp => {
                var signingService = sp.GetService<IPackageSigningService>();
                return new ExternalFileSigner(sp, signingService);
            });
            Register<IUpdateServer>(GetUpdateServer);
            
            // Register SDP Creator
            Register<SdpCreator>(sp => new SdpCreator(sp));
            
            Register<FileEventListener>(FileEventListener.Create);
            Register<ConfiguredEventListener>(ConfiguredEventListener.Get);
            Register<WorkspaceOneConverter.IWorkSpaceOneJsonBuilder>(sp => new WorkspaceOneConverter.WorkSpaceOneJsonBuilder(sp));
            Register<IWs1FrameworkInterface>(sp => new Ws1FrameworkInterface(sp));
            Register<IIntuneFrameworkInterface>(sp => new IntuneFrameworkInterface(sp));
            Register<IBigFixFrameworkInterface>(sp => new BigFixFrameworkInterface(sp));
            Register<IConfigMgrFrameworkInterface>(sp => new ConfigMgrFrameworkInterface(sp));
            Register<ITaniumFrameworkInterface>(sp => new TaniumFrameworkInterface(sp));
            Register<IDistributionService>(service => new DistributionService());
            // Instantiate event listener
            this.GetService<ConfiguredEventListener>();
        }
        
        private HttpMessageHandler GetHttpMessageHandler(IServiceProvider services)
        {
            // Cookies are disabled so requests sent through this handler carry no cookie state
            // between calls.
            var handler = new WebRequestHandler { UseCookies = false };
            // The settings object is cast to ISignSettings; a settings type that does not
            // implement it throws InvalidCastException here. Without settings no certificate is set.
            var serverCertFile = ((ISignSettings)this.GetService<IPatchPublisherSettings>())?.ServerCertificateFile;
            if (!String.IsNullOrWhiteSpace(serverCertFile))
            {
                // When a certificate file is configured, the handler accepts a server whose
                // certificate is byte-for-byte that file even if chain or name checks fail;
                // without one, default validation applies.
                var verifier = new AcceptThisCertificate(new System.Security.Cryptography.X509Certificates.X509Certificate(serverCertFile));
                handler.ServerCertificateValidationCallback = verifier.VerifyServerCertificate;
            }

            return handler;
        }

        // Only used for unit testing, to inject a WSUS server
        public Uri OverrideWsusUri { get; set; }

        private IUpdateServer GetUpdateServer(IServiceProvider services)
        {
            var wsusUri = GetWsusUri(services);
            try
            {
                if (wsusUri.Port != default(int))
                    return AdminProxy.GetUpdateServer(wsusUri.Host, wsusUri.Scheme == Uri.UriSchemeHttps, wsusUri.Port);
                else
                    return AdminProxy.GetUpdateServer(wsusUri.Host, wsusUri.Scheme == Uri.UriSchemeHttps);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                // A missing file or assembly surfaces as FileNotFoundException and is turned into
                // a hint about the administration console.
                throw new NotSupportedException("Error connecting to WSUS. Is the WSUS Administration Console installed?", ex);
            }
            catch (Exception ex)
            {
                // Any other failure names the URI and the Windows account the daemon runs as, so
                // the message shows whose access is in question.
                var identity = WindowsIdentity.GetCurrent().Name;
                throw new NotSupportedException($"Error connecting to WSUS. Is {wsusUri} correct? Does {identity} have access?", ex);
            }
        }

        private IWsusApi GetWsusApi(IServiceProvider services)
        {
            var wsusUri = GetWsusUri(services);
            if (wsusUri?.Scheme == "offline")
                return new OfflineWsusApi(services, wsusUri.Host);
            else
                return new WsusApi(services);
        }

        private Uri GetWsusUri(IServiceProvider services)
        {
            // The test override takes priority; without it, each call rereads the WSUS
            // distribution system from settings and builds the URI from its secure flag, server
            // and port.
            if (OverrideWsusUri == null)
            {
                var wsus = services.GetService<IPatchPublisherSettings>().GetOfType<Core.Model.WsusDistributionSystem>(Core.Model.DistributionSystemType.Wsus);
                return new UriBuilder(wsus.UseSecureConnection ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, wsus.Server, wsus.Port).Uri;
            }
            return OverrideWsusUri;
        }
    }
}
