using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Responses;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService.Constants;
using Welrotec.PatchPublisher.SvmService.Extensions;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.SvmService
{
    public class SvmClient : ISvmClient
    {
        private readonly UriBuilder uriBuilder;
        private readonly HttpClientWrapper client;
        private const int ErrorSuccess = 0;

        private CancellationToken CancelToken { get; }

        public SvmClient(IPatchPublisherSettings settings, CancellationToken cancellationToken)
        {
            uriBuilder = new UriBuilder(settings);
            client = new HttpClientWrapper(settings, cancellationToken);
            CancelToken = cancellationToken;
        }

        public async Task<Response<SvmDataResult<T>>> GetDataFromSvmByType<T>(ISvmDataRequestContext requestContext)
        {
            Logging.Logging.Logger.Info("Executing method GetDistributionConnectionsFromSvm");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildGetSvmDataByTypeUri(requestContext), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<SvmDataResult<T>>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (result.ErrorCode == SvmConnectionErrorCode.TokenSecretInvalid)
                {
                    var errorData = new List<KeyValuePair<string, object>> {
                                new KeyValuePair<string, object>(MessageConstants.ErrorCode, SvmConnectionErrorCode.TokenSecretInvalid)
                            };
                    return new Response<SvmDataResult<T>>(default) { Error = new Error { Data = new ConcurrentDictionary<string, object>(errorData) } };
                }

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(MessageConstants.InvalidSuccessCodeFormatMessage, result.ErrorCode));
                    return new Response<SvmDataResult<T>>(default) { Error = new Error { Message = string.Format(MessageConstants.InvalidSuccessCodeFormatMessage, result.ErrorCode) } };
                }

                Logging.Logging.Logger.Info("Fetched details.");

                return new Response<SvmDataResult<T>>(result);
            }
        }

        public async Task<Response<SvmResult>> SavePatchWizardToSvm<T>(ISavePatchWizardRequestContext<T> requestContext)
        {
            Logging.Logging.Logger.Info("Executing method SavePatchWizardToSvm");

            using (var response = await client.RetryPostAsync(
                requestContext.GetUriFromSaveRequestContext(uriBuilder),
                requestContext.WizardData,
                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<SvmResult>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode || !result.Success)
                {
                    var message = !response.IsSuccessStatusCode ? $"Unable to save wizard data. Server returned {response.StatusCode}." : "Unable to save wizard data. Server returned failure.";
                    Logging.Logging.Logger.Error(message);
                    return new Response<SvmResult>
                    {
                        Error = new Error
                        {
                            Message = message
                        }
                    };
                }
                return new Response<SvmResult>(result);
            }
        }

        public async Task<Response<SvmPatchResult<T>>> GetPatchGridDataFromSvm<T>(ISvmPatchViewRequestContext requestContext)
        {
            Logging.Logging.Logger.Info("Executing method GetPatchGridDataFromSvm");

            using (var response = await client.RetryGetAsync(requestContext.GetUrlByType(uriBuilder), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<SvmPatchResult<T>>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (result.ErrorCode == SvmConnectionErrorCode.TokenSecretInvalid)
                {
                    var errorData = new List<KeyValuePair<string, object>> {
                                new KeyValuePair<string, object>(MessageConstants.ErrorCode, SvmConnectionErrorCode.TokenSecretInvalid)
                            };
                    return new Response<SvmPatchResult<T>>(default) { Error = new Error { Data = new ConcurrentDictionary<string, object>(errorData) } };
                }

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(MessageConstants.InvalidSuccessCodeFormatMessage, result.ErrorCode));
                    return new Response<SvmPatchResult<T>>(default) { Error = new Error { Message = string.Format(MessageConstants.InvalidSuccessCodeFormatMessage, result.ErrorCode) } };
                }

                Logging.Logging.Logger.Info("Fetched details.");

                return new Response<SvmPatchResult<T>>(result);
            }
        }

        public async Task<Response<SvmDataResult<T>>> GetDistributionConnectionsFromSvm<T>()
        {
            Logging.Logging.Logger.Info("Executing method GetDistributionConnectionsFromSvm");

            using (var response = await client.RetryGetAsync(
                uriBuilder.BuildGetDistributionConnectionsUri(),
                GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<SvmDataResult<T>>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (result.ErrorCode == SvmConnectionErrorCode.TokenSecretInvalid)
                {
                    var errorData = new List<KeyValuePair<string, object>> {
                                new KeyValuePair<string, object>(MessageConstants.ErrorCode, SvmConnectionErrorCode.TokenSecretInvalid)
                            };
                    return new Response<SvmDataResult<T>>(default) { Error = new Error { Data = new ConcurrentDictionary<string, object>(errorData) } };
                }

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(MessageConstants.InvalidSuccessCodeFormatMessage, result.ErrorCode));
                    return new Response<SvmDataResult<T>>(default) { Error = new Error { Message = string.Format(MessageConstants.InvalidSuccessCodeFormatMessage, result.ErrorCode) } };
                }

                Logging.Logging.Logger.Info("Fetched details.");

                return new Response<SvmDataResult<T>>(result);
            }
        }

        public async Task<Response<T>> GetSmartGroupsFromSvm<T>()
        {
            Logging.Logging.Logger.Info("Executing method GetSmartGroupsFromSvm");
            using (var response = await client.RetryGetAsync(uriBuilder.BuildGetPatchListSmartGroupUri(), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched details.");

                return new Response<T>(result);
            }
        }

        public async Task<Response<T>> GetHostSmartGroupsFromSvm<T>()
        {
            Logging.Logging.Logger.Info("Executing method GetHostSmartGroupsFromSvm");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildGetPatchListHostSmartGroupUri(), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched Host smart group details.");

                return new Response<T>(result);
            }
        }

        public async Task<Response<SvmSiteResult<T>>> GetSiteFromSvm<T>()
        {
            Logging.Logging.Logger.Info("Executing method GetSiteFromSvm");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildGetPatchListSiteUri(), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<SvmSiteResult<T>>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<SvmSiteResult<T>>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched Host site details.");

                return new Response<SvmSiteResult<T>>(result);
            }
        }

        public async Task<Response<SvmCheckLoginResult>> GetConfigureViewFromSvm()
        {
            Logging.Logging.Logger.Info("Executing method GetConfigureViewFromSvm");
            using (var response = await client.RetryGetAsync(uriBuilder.BuildGetConfigureViewUri(), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<SvmCheckLoginResult>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<SvmCheckLoginResult>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched details.");

                return new Response<SvmCheckLoginResult>(result);
            }
        }

        public async Task<Response<T>> SaveStoreViewToSvm<T>(ISvmPatchConfigureViewRequestContext requestContext)
        {
            Logging.Logging.Logger.Info("Executing method SaveStoreViewToSvm");

            using (var response = await client.RetryPostAsync(
                                                                requestContext.GetConfigureViewUrlByType(uriBuilder),
                                                                requestContext,
                                                                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Get store view details.");

                return new Response<T>(result);
            }
        }

        public async Task<Response<PatchDeploymentAssignmentsResult<T>>> GetProductPatchDeploymentAssignments<T>(PatchDeploymentRequestContext requestContext)
        {
            Logging.Logging.Logger.Info("Executing method GetProductPatchDeploymentAssignments");

            using (var response = await client.RetryGetAsync(
                uriBuilder.BuildProductPatchDeploymentAssignmentsUri(requestContext),
                GetJoinedDomain()
                ))
            {
                var result = await response.ReadObjectAsync<PatchDeploymentAssignmentsResult<T>>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (result.ErrorCode == SvmConnectionErrorCode.TokenSecretInvalid)
                {
                    var errorData = new List<KeyValuePair<string, object>> {
                                new KeyValuePair<string, object>(MessageConstants.ErrorCode, SvmConnectionErrorCode.TokenSecretInvalid)
                            };
                    return new Response<PatchDeploymentAssignmentsResult<T>>(default) { Error = new Error { Data = new ConcurrentDictionary<string, object>(errorData) } };
                }

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                result.ErrorCode));
                    return new Response<PatchDeploymentAssignmentsResult<T>>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    result.ErrorCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched Patch Deployment Group Details.");

                return new Response<PatchDeploymentAssignmentsResult<T>>(result);
            }
        }

        public async Task<Response<T>> SaveProductPatchDeploymentAssignments<T>(PatchDeploymentRequestContext requestContext)
        {
            Logging.Logging.Logger.Info("Executing method SaveProductPatchDeploymentAssignments");

            using (var response = await client.RetryPostAsync(
                uriBuilder.BuildSaveProductPatchDeploymentAssignmentsUri(),
                requestContext.ProductPatchDeployment,
                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Saving the edited groups.");

                return new Response<T>(result);
            }
        }

        public async Task<Response<T>> DeletePatchDeploymentStatus<T>(string patchDeploymentId)
        {
            Logging.Logging.Logger.Info("Executing method DeletePatchDeploymentStatus");
            using (var response = await client.RetryPostAsync(
                uriBuilder.BuildDeletePackageStatusDetailsUri(),
                patchDeploymentId,
                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Deleted Patch deployment status detail.");

                return new Response<T>(result);
            }
        }

        public async Task<Response<T>> DeletePatchTemplate<T>(PatchTemplateData patchTemplateData)
        {
            Logging.Logging.Logger.Info("Executing method DeletePatchTemplate");
            using (var response = await client.RetryPostAsync(
                uriBuilder.BuildDeletePatchTemplateDetailsUri(),
                patchTemplateData,
                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Deleted Patch Template detail.");

                return new Response<T>(result);
            }
        }

        public async Task<Response<SvmResult>> DeleteCustomRules<T>(CustomRulesData customRulesData)
        {
            Logging.Logging.Logger.Info("Executing method DeleteCustomRules");
            using (var response = await client.RetryPostAsync(
                uriBuilder.BuildDeleteCustomRulesDetailsUri(),
                customRulesData,
                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<SvmResult>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<SvmResult>(null)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Deleted Custom Rules data.");

                return new Response<SvmResult>(result);
            }
        }

        public async Task<Response<T>> SavePatchSubscriptionToSvm<T>(PatchViewType patchViewType, ISupportPatchSubscription supportPatchSubscription)
        {
            Logging.Logging.Logger.Info("Executing method SavePatchSubscriptionToSvm");
            using (var response = await client.RetryPostAsync(
                                                                uriBuilder.BuildSavePatchSubscription(patchViewType),
                                                                supportPatchSubscription,
                                                                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Subscribing the patch.");
                return new Response<T>(result);
            }
        }

        public async Task<Response<SvmSubscriptionResult>> SavePauseSubscriptionToSvm<T>(PatchViewType patchViewType, VpmPackageSubscriptionPauseRequestContext vpmPackagePauseRequestContext)
        {
            Logging.Logging.Logger.Info("Executing method SavePauseSubscriptionToSvm");
            using (var response = await client.RetryPostAsync(
                                                                uriBuilder.BuildSavePauseSubscription(patchViewType),
                                                                vpmPackagePauseRequestContext,
                                                                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<SvmSubscriptionResult>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<SvmSubscriptionResult>(null)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                if (!result.Success)
                {
                    Logging.Logging.Logger.Error("Pause subscription failed for VPM package");
                    return new Response<SvmSubscriptionResult>(null)
                    {
                        Error = new Error
                        {
                            Message = "Pause subscription failed for VPM package"
                        }
                    };
                }

                Logging.Logging.Logger.Info("Paused subscription for VPM package successfully");
                return new Response<SvmSubscriptionResult>(result);
            }
        }

        public async Task<Response<SvmSubscriptionResult>> SaveResumeSubscriptionToSvm<T>(PatchViewType patchViewType, VpmPackageSubscriptionResumeRequestContext vpmPackageResumeRequestContext)
        {
            Logging.Logging.Logger.Info("Executing method SaveResumeSubscriptionToSvm");
            using (var response = await client.RetryPostAsync(
                                                                uriBuilder.BuildSaveResumeSubscription(patchViewType),
                                                                vpmPackageResumeRequestContext,
                                                                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<SvmSubscriptionResult>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<SvmSubscriptionResult>(null)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                if (!result.Success)
                {
                    Logging.Logging.Logger.Error("Resume subscription failed for VPM package");
                    return new Response<SvmSubscriptionResult>(null)
                    {
                        Error = new Error
                        {
                            Message = "Resume subscription failed for VPM package"
                        }
                    };
                }

                Logging.Logging.Logger.Info("Resumed subscription for VPM package successfully");
                return new Response<SvmSubscriptionResult>(result);
            }
        }

        public async Task<Response<SvmSubscriptionResult>> SaveTemplatePauseSubscriptionToSvm<T>(PatchViewType patchViewType, TemplatePackageSubscriptionPauseRequestContext spsPackagePauseRequestContext)
        {
            Logging.Logging.Logger.Info("Executing method SaveTemplatePauseSubscriptionToSvm");
            using (var response = await client.RetryPostAsync(
                                                                uriBuilder.BuildSavePauseSubscription(patchViewType),
                                                                spsPackagePauseRequestContext,
                                                                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<SvmSubscriptionResult>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<SvmSubscriptionResult>(null)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                if (!result.Success)
                {
                    Logging.Logging.Logger.Error("Pause subscription failed for SPS Patch Template");
                    return new Response<SvmSubscriptionResult>(null)
                    {
                        Error = new Error
                        {
                            Message = "Pause subscription failed for SPS Patch Template"
                        }
                    };
                }

                Logging.Logging.Logger.Info("Paused subscription for SPS Patch Template successfully");
                return new Response<SvmSubscriptionResult>(result);
            }
        }

        public async Task<Response<SvmSubscriptionResult>> SaveTemplateResumeSubscriptionToSvm<T>(PatchViewType patchViewType, TemplatePackageSubscriptionResumeRequestContext spsPackageResumeRequestContext)
        {
            Logging.Logging.Logger.Info("Executing method SaveTemplateResumeSubscriptionToSvm");
            using (var response = await client.RetryPostAsync(
                                                                uriBuilder.BuildSaveResumeSubscription(patchViewType),
                                                                spsPackageResumeRequestContext,
                                                                DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<SvmSubscriptionResult>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<SvmSubscriptionResult>(null)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                if (!result.Success)
                {
                    Logging.Logging.Logger.Error("Resume subscription failed for SPS Patch Template");
                    return new Response<SvmSubscriptionResult>(null)
                    {
                        Error = new Error
                        {
                            Message = "Resume subscription failed for SPS Patch Template"
                        }
                    };
                }

                Logging.Logging.Logger.Info("Resumed subscription for SPS Patch Template successfully");
                return new Response<SvmSubscriptionResult>(result);
            }
        }

        public async Task<Response<string>> SendPackageRequestData<T>(ByopPackageRequestContext connectionContext, bool retry = false)
        {
            Logging.Logging.Logger.Info("Executing method SendPackageRequestData");

            using (var response = await client.RetryPostAsync(
                uriBuilder.BuildPackageRequestUri(connectionContext),
                connectionContext,
                DataCompression.None))
            {
                if (response.ReasonPhrase == MessageConstants.DuplicatePackageRequest)
                {
                    return new Response<string>("-1");
                }

                var result = await response.ReadObjectAsyncXml<ByopPackageRequestContext>();
                if (result == null)
                {
                    Logging.Logging.Logger.Error("Sending Package request Data failed.");
                    return new Response<string>(null)
                    {
                        Error = new Error
                        {
                            Message = "Sending Package request Data failed"
                        }
                    };
                }

                Logging.Logging.Logger.Info("Package Request data sent");

                return new Response<string>(result.packageRequestId);
            }
        }

        public async Task<Response<SvmResult>> SaveCustomRulesRequestData<T>(CustomRulesRequestContext connectionContext, bool retry = false)
        {
            Logging.Logging.Logger.Info("Executing method SaveCustomRulesRequestData");

            using (var response = await client.RetryPostAsync(
                uriBuilder.BuildCustomRulesRequestUri(connectionContext),
                connectionContext,
                DataCompression.Bz2))
            {
                try
                {
                    var result = await response.ReadObjectAsync<SvmResult>();
                    result.ThrowIfNull(MessageConstants.SvmResponseError);
                    if (!response.IsSuccessStatusCode)
                    {
                        Logging.Logging.Logger.Error(string.Format(
                                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                    response.StatusCode));
                        return new Response<SvmResult>(null)
                        {
                            Error = new Error
                            {
                                Message = string.Format(
                                                        MessageConstants.InvalidSuccessCodeFormatMessage,
                                                        response.StatusCode)
                            }
                        };
                    }
                    if (result == null)
                    {
                        Logging.Logging.Logger.Error("Saving Custom rules request Data failed");
                        return new Response<SvmResult>(null)
                        {
                            Error = new Error
                            {
                                Message = "Saving Custom rules request Data failed"
                            }
                        };
                    }

                    Logging.Logging.Logger.Info("Custom rules Request data sent");
                    return new Response<SvmResult>(result);
                }
                catch (Exception)
                {
                    //ignored
                }

                return new Response<SvmResult>(null);
            }
        }

        public async Task<Response<T>> GetVendorPatchDetailsFromSvm<T>(string vpm_id)
        {
            Logging.Logging.Logger.Info("Executing method GetVendorPatchDetailsFromSvm");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildGetVendorPatchDetailsUri(vpm_id), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default) { Error = new Error { Message = string.Format(MessageConstants.InvalidSuccessCodeFormatMessage, response.StatusCode) } };
                }

                Logging.Logging.Logger.Info("Get vendor patch details for " + vpm_id + ".");

                return new Response<T>(result);
            }
        }

        public async Task<Response<T>> GetHostDetailsFromSvm<T>(string nsiDeviceId)
        {
            Logging.Logging.Logger.Info("Executing method GetHostDetailsFromSvm");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildGetHostDetailsUri(nsiDeviceId), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default) { Error = new Error { Message = string.Format(MessageConstants.InvalidSuccessCodeFormatMessage, response.StatusCode) } };
                }

                Logging.Logging.Logger.Info("Get Host details for " + nsiDeviceId + ".");

                return new Response<T>(result);
            }
        }

        public async Task<Response<HostScanResult<T>>> GetHostScanResultsFromSvm<T>(string nsiDeviceId, HostConfigRequestContext hostConfigRequest)
        {
            Logging.Logging.Logger.Info("Executing method GetHostScanResultsFromSvm");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildGetHostScanResultsUri(nsiDeviceId, hostConfigRequest), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<HostScanResult<T>>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);
                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<HostScanResult<T>>(null) { Error = new Error { Message = string.Format(MessageConstants.InvalidSuccessCodeFormatMessage, response.StatusCode) } };
                }

                Logging.Logging.Logger.Info("Get Host Scan results for " + nsiDeviceId + ".");

                return new Response<HostScanResult<T>>(result);
            }
        }

        public async Task<Response<string>> GetPackageStatusDetails<T>(string packageRequestId)
        {
            Logging.Logging.Logger.Info("Executing method GetPackageStatusDetails");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildGetPackageStatusDetailsUri(packageRequestId), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsyncXml<ByopPackageRequestContext>();
                if (result == null)
                {
                    Logging.Logging.Logger.Error("Getting Package status details failed.");
                    return new Response<string>(null)
                    {
                        Error = new Error
                        {
                            Message = "Getting Package status details failed."
                        }
                    };
                }

                Logging.Logging.Logger.Info("Getting package status details for " + packageRequestId + " successful.");

                return new Response<string>(result.status);
            }
        }

        public async Task<Response<T>> GetPatchInfoFromSvm<T>(IPatchInfoRequestContext requestContext)
        {
            Logging.Logging.Logger.Info("Executing method GetPatchInfoFromSvm");

            using (var response = await client.RetryGetAsync(
                requestContext.GetPatchInfoUrlByType(uriBuilder),
                GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched details.");
                return new Response<T>(result);
            }
        }

        public async Task<Response<T>> GetSpsInstallerParamFromSvm<T>(IPatchInfoRequestContext requestContext)
        {
            Logging.Logging.Logger.Info("Executing method GetSpsInstallerParamFromSvm");

            using (var response = await client.RetryGetAsync(requestContext.GetPatchInfoUrlByType(uriBuilder), GetJoinedDomain()))
            {
                var result = new Infra.JsonService().Deserialize<JObject>(response.Content.ReadAsStringAsync().Result)
                    .ConvertToData<T>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<T>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched details.");
                return new Response<T>(result);
            }
        }

        public async Task<Response<SvmDataResult<SvmHostAgentDetail>>> GetAgentDeploymentDataFromSvm()
        {
            Logging.Logging.Logger.Info("Executing method GetAgentDeploymentDataFromSvm");

            using (var response = await client.RetryGetAsync(
                                                                uriBuilder.BuildGetSvmHostAgentDetailUri(),
                                                                GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<SvmDataResult<SvmHostAgentDetail>>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (result.ErrorCode == SvmConnectionErrorCode.TokenSecretInvalid)
                {
                    var errorData = new List<KeyValuePair<string, object>> {
                                new KeyValuePair<string, object>(MessageConstants.ErrorCode, SvmConnectionErrorCode.TokenSecretInvalid)
                            };
                    return new Response<SvmDataResult<SvmHostAgentDetail>>(default) { Error = new Error { Data = new ConcurrentDictionary<string, object>(errorData) } };
                }

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Info(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                result.ErrorCode));
                    return new Response<SvmDataResult<SvmHostAgentDetail>>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    result.ErrorCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched details.");

                return new Response<SvmDataResult<SvmHostAgentDetail>>(result);
            }
        }

        public async Task<Response<IFileCacheEntry>> DownloadFiles(ISvmFileDownloadContext fileDownloadContext)
        {
            var options = new FileCacheOptions(new Uri(fileDownloadContext.DownloadUri), "SampleTaskId", new Guid("0c7d6a7c-77d9-4708-ba60-4c34ebdf7a1d"), conflict: CacheConflict.Reuse);
            if (options.Uri == null)
            {
                throw new ArgumentException(nameof(options.Uri) + " must not be null");
            }

            var attemptDelay = options.InitialRetryDelay;

            for (var attempt = 1; attempt <= options.MaxAttempts; attempt++)
            {
                var response = await client.DownloadAsync(options.Uri);

                if (!response.IsSuccessStatusCode && attempt < options.MaxAttempts)
                {
                    attemptDelay = attemptDelay.Add(attemptDelay);
                    await Task.Delay(attemptDelay);
                    continue;
                }


                var fileCacheEntry = await GetFileCacheAsync(response, options);
                if (fileCacheEntry == null)
                {
                    break;
                }

                return new Response<IFileCacheEntry>(fileCacheEntry);
            }
            return new Response<IFileCacheEntry>(null) { Error = new Error { Message = "Unable to download file." } };
        }

        private async Task<IFileCacheEntry> GetFileCacheAsync(HttpResponseMessage response, FileCacheOptions options)
        {
            if (options.Uri == null)
            {
                throw new ArgumentException(nameof(options.Uri) + " must not be null");
            }

            if (!response.IsSuccessStatusCode)
            {
                var description = $"Error {(int)response.StatusCode} downloading {options.Uri}";
                Logging.Logging.Logger.Error(description);
                throw new Exception($"{description}");
            }

            var name = options.FileName ?? response.Content.Headers.ContentDisposition?.FileName ?? options.Uri.Segments.Last();
            var size = response.Content.Headers.ContentLength ?? 0;

            if (size > int.MaxValue)
            {
                var description = $@"Url {options.Uri} too large to cache ({size} bytes).";
                Logging.Logging.Logger.Error(description);
                throw new Exception($"{description}");
            }

            Logging.Logging.Logger.Error($"File download begins for {name} {size} {options.Uri}");

            var entry = new FileCacheEntry(options.TaskId, options.Category, name, options.Uri, options.SubFolder);
            var source = await response.Content.ReadAsStreamAsync();
            using (var dest = File.Open(entry.LocalPath, FileMode.Create))
            {
                await source.CopyToAsync(dest, 81920, CancelToken);
            }

            await Task.Run(() => entry.InitCacheEntry());
            return entry;
        }


        public async Task<Response<bool>> AddOrEditConnection(ConnectionRequestContext connectionContext, bool retry = false)
        {
            Logging.Logging.Logger.Info("Executing method AddOrEditConnection");

            using (var response = await client.RetryPostAsync(
                                                                uriBuilder.BuildConnectionUri(connectionContext),
                                                                connectionContext))
            {
                var result = await response.ReadObjectAsync<SvmConnectionResponse>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (result.ErrorCode == SvmConnectionErrorCode.TokenSecretInvalid || result.ErrorCode == SvmConnectionErrorCode.DaemonDoesNotExists)
                {
                    var errorData = new List<KeyValuePair<string, object>> {
                                new KeyValuePair<string, object>(MessageConstants.ErrorCode, result.ErrorCode)
                            };
                    return new Response<bool>(false) { Error = new Error { Message = $"SVM - {result.Message}", Data = new ConcurrentDictionary<string, object>(errorData) } };
                }

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Info(string.Format("Unable to {0} connection due to {1}", result.ErrorCode, result.Message));
                    return new Response<bool>(response.IsSuccessStatusCode) { Error = new Error { Message = $"SVM - {result.Message}" } };
                }

                if (result.Success)
                {
                    return new Response<bool>(result.Success);
                }
                Logging.Logging.Logger.Info(result.Message);
                if (!result.Success && result.ErrorCode == SvmConnectionErrorCode.ConnectionDoesNotExists && !retry)
                {
                    Logging.Logging.Logger.Info("Adding connection details to SVM");
                    connectionContext.ActionType = SvmConnectionActionType.AddNew;
                    return await AddOrEditConnection(connectionContext, true);
                }
                return new Response<bool>(result.Success) { Error = new Error { Message = $"SVM - {result.Message}" } };
            }
        }

        public async Task<Response<bool>> DeleteConnection(ConnectionRequestContext connectionContext)
        {
            Logging.Logging.Logger.Info("Executing method DeleteConnection");

            using (var response = await client.RetryPostAsync(
                                                                uriBuilder.BuildConnectionUri(connectionContext),
                                                                connectionContext))
            {
                var result = await response.ReadObjectAsync<SvmConnectionResponse>();

                Logging.Logging.Logger.Response((int)result.ErrorCode, result.Message);

                if (result.Success)
                {
                    return new Response<bool>(result.Success);
                }
                return new Response<bool>(result.Success) { Error = new Error { Message = result.Message } };
            }
        }

        public async Task<Response<bool>> RegisterMachineGuid()
        {
            Logging.Logging.Logger.Info("Executing method DeleteConnection");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildRegisterDaemonUri(), GetComputerDistinguishedName()))
            {
                var result = await response.ReadObjectAsync<SvmNewDaemonResponse>();

                Logging.Logging.Logger.Response((int)response.StatusCode, result.Message);

                if (!result.Success)
                {
                    Logging.Logging.Logger.Error(string.Format("Error during Daemon Registrations: ({0}) {1}", result.Error, result.Message));
                }

                if (result.Success)
                {
                    return new Response<bool>(result.Success);
                }
                return new Response<bool>(result.Success) { Error = new Error { Message = result.Message } };
            }
        }

        private string GetComputerDistinguishedName()
        {
            Logging.Logging.Logger.Info("Determining computer distinguished name");

            try
            {
                var domainName = GetJoinedDomain();

                if (!string.IsNullOrEmpty(domainName))
                {
                    return FindComputerDistinguishedName(domainName);
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Info("Error Determining computer distinguished name: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Kept apart so that a runtime without System.DirectoryServices.AccountManagement (Mono)
        /// fails here, inside the caller's catch, and only for a machine in a domain.
        /// </summary>
        private static string FindComputerDistinguishedName(string domainName)
        {
            using (var context = new PrincipalContext(ContextType.Domain, domainName + ":389", null, ContextOptions.Negotiate))
            {
                var computerPrincipal = ComputerPrincipal.FindByIdentity(context, Environment.MachineName);

                if (computerPrincipal != null)
                {
                    Logging.Logging.Logger.Info("Distinguished Name is " + computerPrincipal.DistinguishedName);
                    return computerPrincipal.DistinguishedName;
                }
            }

            return null;
        }

        [DllImport("Netapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);
        [DllImport("Netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        public enum NetJoinStatus
        {
            NetSetupUnknownStatus = 0,
            NetSetupUnjoined,
            NetSetupWorkgroupName,
            NetSetupDomainName
        }

        public string GetJoinedDomain()
        {
            string result = null;
            var pDomain = IntPtr.Zero;

            try
            {
                NetJoinStatus joinStatus;
                var returnCode = NetGetJoinInformation(null, out pDomain, out joinStatus);

                if (returnCode == ErrorSuccess)
                {
                    if (joinStatus == NetJoinStatus.NetSetupDomainName)
                    {
                        result = Marshal.PtrToStringAuto(pDomain);

                        Logging.Logging.Logger.Info("Domain Name is " + result);
                    }
                    else if (joinStatus == NetJoinStatus.NetSetupUnjoined ||
                             joinStatus == NetJoinStatus.NetSetupWorkgroupName)
                    {
                        Logging.Logging.Logger.Info("Computer is not part of a domain");
                    }
                    else
                    {
                        Logging.Logging.Logger.Info("Unable to determine whether computer is in a domain");
                    }
                }
                else
                {
                    Logging.Logging.Logger.Info(string.Format("Error determining whether computer is in a domain: {0}", returnCode));
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Info("Error determining whether computer is in a domain: " + ex.Message);
            }
            finally
            {
                if (pDomain != IntPtr.Zero)
                {
                    NetApiBufferFree(pDomain);
                }
            }

            return result;
        }

        public async Task<Response<bool>> TestAdminStudioConnection(IServiceConnectionContext connectionContext)
        {
            Logging.Logging.Logger.Info("Executing method TestAdminStudioConnection");

            using (var response = await client.RetryGetAsync(
                uriBuilder.BuildAdminStudioConnectionUri(
                    connectionContext.ServiceConnectionData.ServiceHostName), GetJoinedDomain()))
            {
                if (response == null)
                {
                    Logging.Logging.Logger.Error("Authentication failed. Please check your Service Connection details.");
                    return new Response<bool>(false)
                    {
                        Error = new Error
                        {
                            Message = "SVM - Authentication failed. Please check your Service Connection details."
                        }
                    };
                }

                if (response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Info("Service Connection details authentication successful.");
                    return new Response<bool>(true);
                }

                var description = $"AdminStudio connection test failed with status code: {response.StatusCode}";
                Logging.Logging.Logger.Error(description);
                return new Response<bool>(false)
                {
                    Error = new Error
                    {
                        Message = description
                    }
                };

            }
        }

        public async Task<Response<bool>> UnsubscribePatch(PatchUnsubscriptionData patchUnsubscriptionData)
        {
            Logging.Logging.Logger.Info("Executing method UnsubscribePatch");

            using (var response = await client.RetryGetAsync(
                                                                uriBuilder.BuildUnsubscriptionPatchsUri(patchUnsubscriptionData), GetJoinedDomain()))
            {
                if (response == null)
                {
                    Logging.Logging.Logger.Error("Failed to unsubscribe the patch.");
                    return new Response<bool>(false)
                    {
                        Error = new Error
                        {
                            Message = "Failed to unsubscribe the patch."
                        }
                    };
                }

                Logging.Logging.Logger.Info("Patch is unsubscribed successfully.");
                return new Response<bool>(response.IsSuccessStatusCode);
            }
        }

        public async Task<Response<bool>> GetSvmTokenStatus()
        {
            Logging.Logging.Logger.Info("Executing method GetSvmTokenStatus");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildSvmConnectionTokenStatusUri(), GetJoinedDomain()))
            {
                if (response == null)
                {
                    Logging.Logging.Logger.Error("Failed to get SVM connection token status.");
                    return new Response<bool>(false)
                    {
                        Error = new Error
                        {
                            Message = "Failed to get SVM connection token status."
                        }
                    };
                }

                Logging.Logging.Logger.Info("SVM connection token status fetched successfully.");
                return new Response<bool>(response.IsSuccessStatusCode);
            }
        }

        public async Task<Response<SvmDataResult<T>>> GetSAIDDetailsFromSVM<T>(ISvmPatchSAIDViewRequestContext requestContext)
        {
            Logging.Logging.Logger.Info("Executing method GetSAIDDetailsFromSVM");

            using (var response = await client.RetryPostAsync(uriBuilder.BuildSAIDDetailsViewUri(), requestContext, DataCompression.Bz2))
            {
                var result = await response.ReadObjectAsync<SvmDataResult<T>>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<SvmDataResult<T>>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched details.");

                return new Response<SvmDataResult<T>>(result);
            }
        }

        public async Task<VpmCustomizationResponse> GetVPMDetailsFromSVM(IVPMDetailsRequestContext requestContext)
        {
            Logging.Logging.Logger.Info("Executing method GetVPMDetailsFromSVM");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildVPMDetailsViewUri(requestContext.Vpm_id, requestContext.Cstid), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<VpmCustomizationResponse>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new VpmCustomizationResponse();
                }

                Logging.Logging.Logger.Info("Fetched details.");

                return result;
            }
        }

        public async Task<Response<SvmDataResult<T>>> GetSelectedPackageLanguages<T>()
        {
            Logging.Logging.Logger.Info("Executing method GetSelectedPackageLanguages");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildVPMSelectedLanguageUri(), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<SvmDataResult<T>>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<SvmDataResult<T>>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched details.");

                return new Response<SvmDataResult<T>>(result);
            }
        }

        public async Task<Response<SvmDataResult<T>>> GetAllPackageLanguages<T>()
        {
            Logging.Logging.Logger.Info("Executing method GetAllPackageLanguages");

            using (var response = await client.RetryGetAsync(uriBuilder.BuildVPMAllLanguageUri(), GetJoinedDomain()))
            {
                var result = await response.ReadObjectAsync<SvmDataResult<T>>();
                result.ThrowIfNull(MessageConstants.SvmResponseError);

                if (!response.IsSuccessStatusCode)
                {
                    Logging.Logging.Logger.Error(string.Format(
                                                                MessageConstants.InvalidSuccessCodeFormatMessage,
                                                                response.StatusCode));
                    return new Response<SvmDataResult<T>>(default)
                    {
                        Error = new Error
                        {
                            Message = string.Format(
                                                    MessageConstants.InvalidSuccessCodeFormatMessage,
                                                    response.StatusCode)
                        }
                    };
                }

                Logging.Logging.Logger.Info("Fetched details.");

                return new Response<SvmDataResult<T>>(result);
            }
        }
    }
}
