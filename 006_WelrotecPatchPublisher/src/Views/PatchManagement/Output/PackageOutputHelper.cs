/*
 * Turns the wizard pages into package data by choosing a content builder and calling its steps in
 * page order, reporting progress through one callback. ConstructSpsWizardData gets its builder
 * from the package type and runs all six page steps. ConstructVpmWizardData uses a VPM builder and
 * takes a Mac path for PKG or DMG products, which skips the pages at indexes 2 and 3. Both copy
 * the public SvmCheckLoginResult field onto the builder, so that field must be set before either
 * call. Any exception is logged and reported as an error message, and null is returned.
 */
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using System;
using Welrotec.PatchPublisher.API.Svm;

namespace Welrotec.PatchPublisher.Views.PatchManagement.Output
{
    public class PackageOutputHelper
    {
        private readonly WizardControl wizardControl;
        /// <summary>
        /// Receives every message sent through PublishMessage. Builders are also given
        /// PublishMessage as their reporting callback, so their messages reach this delegate too.
        /// </summary>
        private readonly Action<ProgressData> Progress;
        public SvmCheckLoginResult SvmCheckLoginResult;

        public PackageOutputHelper(
            WizardControl wizardControl,
            Action<ProgressData> progress)
        {
            this.wizardControl = wizardControl;
            this.Progress = progress;
        }

        public IPatchWizardData ConstructSpsWizardData(SpsPackageInfo packageInfo, Product product,
            SpsPackageType packageType, PublishType publishType)
        {
            try
            {
                // The extension on the package type picks the builder, and PublishMessage is
                // passed so the builder can report progress.
                var contentBuilder = packageType.GetPackageContentBuilder(packageInfo, product, publishType, PublishMessage);
                // Template publishes skip the prepare and create progress messages, but a failure
                // still reports its message.
                if (publishType != PublishType.Template)
                {
                    PublishMessage(PatchWizardMessageConstants.PreparePackageMessageText, 1);
                }
                contentBuilder.SvmCheckLoginResult = SvmCheckLoginResult;
                // Pages are taken by index and cast, so the wizard needs at least six WizardPage
                // pages in this order. A missing page or a page of another type throws, and the
                // catch below handles it.
                var results = contentBuilder
                    .BuildForPatchInfo()
                    .BuildForPage1((WizardPage)wizardControl.Pages[0])
                    .BuildForPage2((WizardPage)wizardControl.Pages[1])
                    .BuildForPage3((WizardPage)wizardControl.Pages[2])
                    .BuildForPage4((WizardPage)wizardControl.Pages[3])
                    .BuildForPage5((WizardPage)wizardControl.Pages[4])
                    .BuildForPage6((WizardPage)wizardControl.Pages[5])
                    .GetResult();

                // A null result is reported as a failure at 100 percent.
                if (results == null)
                {
                    PublishMessage(PatchWizardMessageConstants.PreparePackageFailedMessageText, 100);
                    return null;
                }
                if (publishType != PublishType.Template)
                {
                    PublishMessage(PatchWizardMessageConstants.CreatePackageMessageText, 2);
                }
                return results;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // Errors are reported at 2 percent with the error flag set, and the message
                // appends the exception text after the failure text.
                PublishMessage("Error: " + PatchWizardMessageConstants.PreparePackageFailedMessageText + " due to " + exception.Message + ".", 2, true);
                return null;
            }
        }

        public VpmPatchWizardData ConstructVpmWizardData(VpmPackageInfo packageInfo, ProductVpm product, IPatchPublisherSettings settings, ISvmService svmService, IProgress<ProgressData> progress)
        {
            try
            {
                var packageContentBuilder = new VpmPackageContentBuilder(PublishMessage);
                packageContentBuilder.SvmCheckLoginResult = SvmCheckLoginResult;
                PublishMessage(PatchWizardMessageConstants.PreparePackageMessageText, 1);

                // The In call picks the Mac build for PKG and DMG product types; every other type
                // takes the full six-page build.
                var postPackageResult = product.Type.In("PKG", "DMG")
                    ? MacPackageBuild(packageInfo, product, packageContentBuilder)
                    : PackageBuild(packageInfo, product, packageContentBuilder);

                if (postPackageResult == null)
                {
                    PublishMessage(PatchWizardMessageConstants.PreparePackageFailedMessageText, 100);
                    return null;
                }

                PublishMessage(PatchWizardMessageConstants.CreatePackageMessageText, 2);
                return postPackageResult;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                PublishMessage("Error: " + PatchWizardMessageConstants.PreparePackageFailedMessageText + " due to " + exception.Message + ".", 2, true);
                return null;
            }
        }

        /// <summary>
        /// Wraps the message, percentage and error flag into one ProgressData; isError defaults to
        /// false.
        /// </summary>
        public void PublishMessage(string message, int completedPercentage, bool isError = false)
        {
            Progress.Invoke(new ProgressData()
            {
                Message = message,
                CompletedPercentage = completedPercentage,
                IsError = isError
            });
        }

        /// <summary>
        /// The Mac build runs the steps for pages 0, 1, 4 and 5 only, and passes packageInfo to the
        /// page 2 step.
        /// </summary>
        public VpmPatchWizardData MacPackageBuild(VpmPackageInfo packageInfo, ProductVpm product, VpmPackageContentBuilder builder)
        {
            return builder
                .BuildForPatchInfo(packageInfo, product)
                .BuildForPage1((WizardPage)wizardControl.Pages[0])        //Name and description
                .BuildForPage2((WizardPage)wizardControl.Pages[1], packageInfo)        //Package payload
                .BuildForPage5((WizardPage)wizardControl.Pages[4])
                .BuildForPage6((WizardPage)wizardControl.Pages[5])    
                .GetXmlResult();
        }

        /// <summary>
        /// The standard build runs every page from 0 to 5 in order before taking the XML result.
        /// </summary>
        public VpmPatchWizardData PackageBuild(VpmPackageInfo packageInfo, ProductVpm product, VpmPackageContentBuilder builder)
        {
            return builder
                .BuildForPatchInfo(packageInfo, product)
                .BuildForPage1((WizardPage)wizardControl.Pages[0])       //Name and description
                .BuildForPage2((WizardPage)wizardControl.Pages[1], packageInfo)       //Package payload
                .BuildForPage3((WizardPage)wizardControl.Pages[2])
                .BuildForPage4((WizardPage)wizardControl.Pages[3])
                .BuildForPage5((WizardPage)wizardControl.Pages[4])
                .BuildForPage6((WizardPage)wizardControl.Pages[5])    
                .GetXmlResult();
        }
    }
}
