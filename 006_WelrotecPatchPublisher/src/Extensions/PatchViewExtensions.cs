/*
 * Static extension helpers for the patch-management screens, with no fields and no shared state.
 * One group reads an IPatchView's ViewType to classify it and to cast its selected row to a
 * product type. Another turns a PatchInfoRequestType plus SPS, template or VPM product data into a
 * new request context object, or null for request types a builder does not handle. A third copies
 * string flags from ConfigureViewData into 0/1 integers on patch-view request contexts. The rest
 * pick display colours for grid cells from scores, labels and day counts, or join one reflected
 * property of many rows into text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Views.PatchManagement;
using Welrotec.PatchPublisher.Core.Model.SPS;
using System.Text;
using System.Reflection;
using System.Linq;

namespace Welrotec.PatchPublisher.Extensions
{
    /// <summary>
    /// Every member is an extension method, so callers use them as if they were instance methods on
    /// IPatchView, PatchInfoRequestType, ProductVpm, ConfigureViewData, GridView, double, string,
    /// int or IEnumerable&lt;T&gt;.
    /// </summary>
    internal static class PatchViewExtensions
    {
        /// <summary>
        /// Check if the view is SPS
        /// </summary>
        /// <param name="patchView">Current Patch View</param>
        internal static Boolean IsSpsView(this IPatchView patchView)
        {
            return patchView.ViewType == PatchViewType.Sps;
        }
        /// <summary>
        /// Check if the view is TemplateView
        /// </summary>
        /// <param name="patchView">Current Patch View</param>
        internal static Boolean IsTemplateView(this IPatchView patchView)
        {
            return patchView.ViewType == PatchViewType.Template;
        }
        /// <summary>
        /// Check if the view is VendorView
        /// </summary>
        /// <param name="patchView">Current Patch View</param>
        internal static Boolean IsVendorView(this IPatchView patchView)
        {
            // The vendor view is the one whose ViewType is PatchViewType.Vpm.
            return patchView.ViewType == PatchViewType.Vpm;
        }

        /// <summary>
        /// Cast product selected accordin view type
        /// </summary>
        /// <param name="patchView">Current Patch View</param>
        internal static Product GetProductByType(this IPatchView patchView)
        {
            // RowSelected is cast to the product type that matches the view type. A row of another
            // runtime type makes the cast throw InvalidCastException. Vpm and any other view types
            // fall to the default branch and are cast straight to Product.
            switch (patchView.ViewType)
            {
                case PatchViewType.Sps:
                    return (ProductSps)patchView.RowSelected;
                case PatchViewType.Template:
                    return (ProductTemplate)patchView.RowSelected;
                case PatchViewType.Byop:
                    return (ProductByop)patchView.RowSelected;
                default:
                    return (Product)patchView.RowSelected;
            }
        }

        /// <summary>
        /// Builds the correcly request context to call SVM
        /// </summary>
        /// <param name="requestType">Cuttent request type</param>
        /// <param name="product">Current Sps product Object</param>
        /// <param name="spsPackageType">Sps Package Type (default should be SPSPackage)</param>
        /// <param name="scriptType">Object that will be ether SpsScriptType or SupportedPlatform (default should BE the first SpsScriptType which should be DP if obj isn't passed as parameter)</param>
        internal static IPatchInfoRequestContext BuildSpsRequestContextByType(this PatchInfoRequestType requestType, ProductSps product, SpsPackageType spsPackageType = SpsPackageType.Install, object scriptType = null, bool isMultilingual = false)
        {

            // Only four request types build a context here; any other value returns null, so
            // callers must check the result before use.
            switch (requestType)
            {
                case PatchInfoRequestType.PackageInfo:
                    // PackageInfo sends an empty Version rather than the product's version.
                    // Architecture, the disregard flag, the download URL and SpecialVersion come
                    // from the product.
                    return new SpsPatchInfoRequestContext(product.ProductId, product.VersionRuleId)
                    {
                        Architecture = product.Arch,
                        DisregardArchitecture = product.DisregardArchitecture,
                        DownloadUrl = product.DownloadUrl,
                        Version = string.Empty,
                        SpecialVersion = product.SpecialVersion,
                    };
                // InstallParamInfo is the one SPS case that sends the product's PatchedVersion as
                // Version.
                case PatchInfoRequestType.InstallParamInfo:
                    return new SpsInstallParamRequestContext(product.ProductId, product.VersionRuleId)
                    {
                        Version = product.PatchedVersion,
                        SpecialVersion = product.SpecialVersion
                    };
                // FileDefPath is keyed by ProductId and PatchedVersion, not VersionRuleId.
                // DownloadUrl fills both SpsUrl and DirectDownload. Dc is the current UTC tick
                // count as text, so contexts built at different moments carry different Dc values.
                case PatchInfoRequestType.FileDefPath:
                    return new SpsFileDefPathRequestContext(product.ProductId, product.PatchedVersion)
                    {
                        Architecture = product.Arch,
                        SpsUrl = product.DownloadUrl,
                        DirectDownload = product.DownloadUrl,
                        viewSolutions = product.viewSolutions,
                        IsRelevant = product.IsRelevant,
                        Dc = DateTime.UtcNow.Ticks.ToString()
                    };
                case PatchInfoRequestType.SpsScript:
                    // Only a boxed SpsScriptType value is used as given. Null, or an object of any
                    // other type such as a SupportedPlatform value, falls back to
                    // SpsScriptType.js.
                    SpsScriptType spsScriptType = (SpsScriptType)(scriptType == null ? SpsScriptType.js : (scriptType is SpsScriptType ? scriptType : SpsScriptType.js));
                    // ToString on the enum yields the member name, for example "js", and that name
                    // is what the context receives. The bool isMultilingual is sent as the string
                    // "1" or "0".
                    return new SpsScriptRequestContext(spsScriptType.ToString(), spsPackageType)
                    {
                        Multilingual = isMultilingual ? "1" : "0"
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the correcly request context to call SVM - Template
        /// </summary>
        /// <param name="requestType">Cuttent request type</param>
        /// <param name="product">Current Sps product Object</param>
        /// <param name="spsPackageType">Sps Package Type (default should be SPSScript)</param>
        /// <param name="scriptType">Object that will be ether SpsScriptType or SupportedPlatform (default should BE the first SpsScriptType which should be DP if obj isn't passed as parameter)</param>
        internal static IPatchInfoRequestContext BuildTemplateRequestContextByType(this PatchInfoRequestType requestType, SpsTemplateInfo product, SpsPatchInfo patchInfo, SpsPackageType spsPackageType = SpsPackageType.Install, object scriptType = null, bool isMultilingual = false)
        {

            // Same dispatch as the SPS builder, but the product data comes from an
            // SpsTemplateInfo. The optional SpsPatchInfo supplies the download and relevance
            // values for FileDefPath.
            switch (requestType)
            {
                case PatchInfoRequestType.PackageInfo:
                    // Unlike the SPS builder, this PackageInfo context sets only the architecture
                    // fields. Version, DownloadUrl and SpecialVersion stay at whatever the
                    // context's constructor leaves.
                    return new SpsPatchInfoRequestContext(product.ProductId, product.VersionRuleId)
                    {
                        Architecture = product.Architecture,
                        DisregardArchitecture = product.DisregardArc
                    };
                case PatchInfoRequestType.InstallParamInfo:
                    return new SpsInstallParamRequestContext(product.ProductId, product.VersionRuleId)
                    {
                        Version = product.PatchedVersion
                    };
                case PatchInfoRequestType.FileDefPath:
                    // Reads the first packageFile element under packageFiles from the template
                    // document. The null-conditional operators give null when the document or the
                    // child list is missing, so no exception is raised here.
                    var filePath = product.Document?.GetChildElementsByParentFromPackageContent("packageFiles", "packageFile")?.FirstOrDefault();
                    // A null or empty path from the document falls back to
                    // patchInfo.DirectDownload. If patchInfo is also null, downUrl ends up null.
                    var downUrl = string.IsNullOrEmpty(filePath) ? patchInfo?.DirectDownload : filePath;
                    // The resolved downUrl is used for both SpsUrl and DirectDownload. IsRelevant
                    // is null when no patchInfo was passed, and Dc again carries the current UTC
                    // ticks.
                    return new SpsFileDefPathRequestContext(product.ProductId, product.PatchedVersion)
                    {
                        Architecture = product.Architecture,
                        SpsUrl = downUrl,
                        DirectDownload = downUrl,
                        IsRelevant = patchInfo?.IsRelevant,
                        Dc = DateTime.UtcNow.Ticks.ToString()
                    };
                case PatchInfoRequestType.SpsScript:
                    SpsScriptType spsScriptType = (SpsScriptType)(scriptType == null ? SpsScriptType.js : (scriptType is SpsScriptType ? scriptType : SpsScriptType.js));
                    return new SpsScriptRequestContext(spsScriptType.ToString(), SpsPackageType.Install)
                    {
                        Multilingual = isMultilingual ? "1" : "0"
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the correcly request context to call SVM - VPM
        /// </summary>
        /// <param name="product">Current Sps product Object</param>
        /// <param name="requestType">Cuttent request type</param>
        internal static IPatchInfoRequestContext BuildVpmRequestContextByType(this ProductVpm product, PatchInfoRequestType requestType)
        {

            // VPM products support only three request types; InstallParamInfo and anything else
            // return null.
            switch (requestType)
            {
                case PatchInfoRequestType.PackageInfo:
                    // The package-info context is keyed by ProductId together with VpmId rather
                    // than a version rule.
                    return new VpmPackageInfoRequestContext(product.ProductId, product.VpmId)
                    {
                        Architecture = product.Architecture
                    };
                case PatchInfoRequestType.FileDefPath:
                    return new VpmFileDefPathRequestContext(product.ProductId, product.PatchedVersion, product.VpmId)
                    {
                        Architecture = product.Architecture,
                        IsRelevant = product.IsRelevant
                    };
                case PatchInfoRequestType.SpsScript:
                    // VPM script requests always ask for "js" with the Install package type and
                    // Multilingual "0", whatever the product holds.
                    return new SpsScriptRequestContext("js", SpsPackageType.Install)
                    {
                        Multilingual = "0"
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the correcly request context to call SVM - VPM - PATCHVIEW
        /// </summary>
        internal static ISvmPatchViewRequestContext BuildVpmPatchViewRequestContext(this ConfigureViewData svmCheckLoginResult, string smartGroupId)
        {
            // Each Vpm flag string becomes an int: a null property gives 0, and otherwise
            // CheckForIsNullOrEmptyAndReturn gives 0 for empty or exactly "false" and 1 for
            // anything else. LanguagesSelected is the one value copied through unchanged. The
            // smart group id goes to the constructor.
            return new VpmPatchViewRequestContext(smartGroupId)
            {
                DownloadOnly = svmCheckLoginResult.VpmDownloadOnly != null ? svmCheckLoginResult.VpmDownloadOnly.CheckForIsNullOrEmptyAndReturn() : 0,
                MyEnvironmentProducts = svmCheckLoginResult.VpmMyEnvironmentProducts != null ? svmCheckLoginResult.VpmMyEnvironmentProducts.CheckForIsNullOrEmptyAndReturn() : 0,
                NotMyEnvironmentProducts = svmCheckLoginResult.VpmNotMyEnvironmentProducts != null ? svmCheckLoginResult.VpmNotMyEnvironmentProducts.CheckForIsNullOrEmptyAndReturn() : 0,
                ReadyDeploy = svmCheckLoginResult.VpmReadyDeploy != null ? svmCheckLoginResult.VpmReadyDeploy.CheckForIsNullOrEmptyAndReturn() : 0,
                MacDownload = svmCheckLoginResult.VpmMacdownload != null ? svmCheckLoginResult.VpmMacdownload.CheckForIsNullOrEmptyAndReturn() : 0,
                ShowSolutions = svmCheckLoginResult.VpmHideMicrosoftProducts != null ? svmCheckLoginResult.VpmHideMicrosoftProducts.CheckForIsNullOrEmptyAndReturn() : 0,
                HideMicrosoftProducts = svmCheckLoginResult.VpmHideMicrosoftProducts != null ? svmCheckLoginResult.VpmHideMicrosoftProducts.CheckForIsNullOrEmptyAndReturn() : 0,
                ProductsPatched = svmCheckLoginResult.VpmProductsPatched != null ? svmCheckLoginResult.VpmProductsPatched.CheckForIsNullOrEmptyAndReturn() : 0,
                DigitallySigned = svmCheckLoginResult.VpmDigitallySigned != null ? svmCheckLoginResult.VpmDigitallySigned.CheckForIsNullOrEmptyAndReturn() : 0,
                LanguagesSelected = svmCheckLoginResult.VpmLangSelected,
                DeployTypeExe = svmCheckLoginResult.VpmDeployTypeExe != null ? svmCheckLoginResult.VpmDeployTypeExe.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypeMsi = svmCheckLoginResult.VpmDeployTypeMsi != null ? svmCheckLoginResult.VpmDeployTypeMsi.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypeMsix = svmCheckLoginResult.VpmDeployTypeMsix != null ? svmCheckLoginResult.VpmDeployTypeMsix.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypeMsp = svmCheckLoginResult.VpmDeployTypeMsp != null ? svmCheckLoginResult.VpmDeployTypeMsp.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypeMsu = svmCheckLoginResult.VpmDeployTypeMsu != null ? svmCheckLoginResult.VpmDeployTypeMsu.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypePortable = svmCheckLoginResult.VpmDeployTypePortable != null ? svmCheckLoginResult.VpmDeployTypePortable.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypeWinZipped = svmCheckLoginResult.VpmDeployTypeWinZipped != null ? svmCheckLoginResult.VpmDeployTypeWinZipped.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypeWinOthers = svmCheckLoginResult.VpmDeployTypeWinOthers != null ? svmCheckLoginResult.VpmDeployTypeWinOthers.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypeDmg = svmCheckLoginResult.VpmDeployTypeDmg != null ? svmCheckLoginResult.VpmDeployTypeDmg.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypePkg = svmCheckLoginResult.VpmDeployTypePkg != null ? svmCheckLoginResult.VpmDeployTypePkg.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypeMacZipped = svmCheckLoginResult.VpmDeployTypeMacZipped != null ? svmCheckLoginResult.VpmDeployTypeMacZipped.CheckForIsNullOrEmptyAndReturn() : 0,
                DeployTypeMacOthers = svmCheckLoginResult.VpmDeployTypeMacOthers != null ? svmCheckLoginResult.VpmDeployTypeMacOthers.CheckForIsNullOrEmptyAndReturn() : 0,
                ArchWin64 = svmCheckLoginResult.VpmArchWin64 != null ? svmCheckLoginResult.VpmArchWin64.CheckForIsNullOrEmptyAndReturn() : 0,
                ArchWin32 = svmCheckLoginResult.VpmArchWin32 != null ? svmCheckLoginResult.VpmArchWin32.CheckForIsNullOrEmptyAndReturn() : 0,
                ArchArm = svmCheckLoginResult.VpmArchArm != null ? svmCheckLoginResult.VpmArchArm.CheckForIsNullOrEmptyAndReturn() : 0,
                ArchArm64 = svmCheckLoginResult.VpmArchArm64 != null ? svmCheckLoginResult.VpmArchArm64.CheckForIsNullOrEmptyAndReturn() : 0,
                ArchNeutral = svmCheckLoginResult.VpmArchNeutral != null ? svmCheckLoginResult.VpmArchNeutral.CheckForIsNullOrEmptyAndReturn() : 0,
                ArchIntel = svmCheckLoginResult.VpmArchIntel != null ? svmCheckLoginResult.VpmArchIntel.CheckForIsNullOrEmptyAndReturn() : 0,
                ArchAppleSilicon = svmCheckLoginResult.VpmArchAppleSilicon != null ? svmCheckLoginResult.VpmArchAppleSilicon.CheckForIsNullOrEmptyAndReturn() : 0,
                ArchMacOthers = svmCheckLoginResult.VpmArchMacOthers != null ? svmCheckLoginResult.VpmArchMacOthers.CheckForIsNullOrEmptyAndReturn() : 0
            };
        }

        /// <summary>
        /// Builds the correcly request context to call SVM - SPS - PATCHVIEW
        /// </summary>
        internal static ISvmPatchViewRequestContext BuildSpsPatchViewRequestContext(this ConfigureViewData svmCheckLoginResult, string smartGroupId, ProductSps productSps)
        {
            // Applies the same string-to-0/1 mapping as the VPM builder to the Sps flags. The
            // smart group id and the selected SPS product are passed to the constructor.
            return new SpsPatchViewRequestContext(smartGroupId, productSps)
            {
                ShowOnlyEolOrInsecure = svmCheckLoginResult.SpsShowOnlyEolOrInsecure != null ? svmCheckLoginResult.SpsShowOnlyEolOrInsecure.CheckForIsNullOrEmptyAndReturn() : 0,
                OnlyUpdatable = svmCheckLoginResult.SpsOnlyUpdatable != null ? svmCheckLoginResult.SpsOnlyUpdatable.CheckForIsNullOrEmptyAndReturn() : 0,
                HideMicrosoftProducts = svmCheckLoginResult.SpsHideMicrosoftProducts != null ? svmCheckLoginResult.SpsHideMicrosoftProducts.CheckForIsNullOrEmptyAndReturn() : 0,
                ShowSolutions = svmCheckLoginResult.SpsViewSolutions != null ? svmCheckLoginResult.SpsViewSolutions.CheckForIsNullOrEmptyAndReturn() : 0,
                HighlightNonExisting = svmCheckLoginResult.SpsHighlightNonExisting != null ? svmCheckLoginResult.SpsHighlightNonExisting.CheckForIsNullOrEmptyAndReturn() : 0,
                SpsLitePage = svmCheckLoginResult.SpsLitePage != null ? svmCheckLoginResult.SpsLitePage.CheckForIsNullOrEmptyAndReturn() : 0
            };
        }

        #region Private Methods
        /// <summary>
        /// Return value if not null otherwise default value
        /// </summary>
        /// <param name="value">String value to check</param>
        /// <param name="defaultValue">default value that will be returned</param>
        private static int CheckForIsNullOrEmptyAndReturn(this string value, int defaultValue = 0)
        {
            // Callers here never pass defaultValue, so a null or empty string yields 0.
            if (string.IsNullOrEmpty(value)) return defaultValue;
            // The comparison is ordinal and case-sensitive. Only the exact text "false" maps to 0,
            // so "False", "0" or "no" all map to 1, as does "true".
            return value.Equals("false") ? 0 : 1;
        }
        #endregion

        /// <summary>Sets the visibility of column by column name</summary>
        /// <param name="gridView">Grid View</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="visibility">if set to <c>true</c> [visibility].</param>
        internal static void SetGridColumnVisibilityByColumnName(this GridView gridView, String columnName, Boolean visibility)
        {
            // The column is looked up by its name in the view's column collection. The null check
            // means an unknown name is simply ignored rather than failing.
            GridColumn gridColumn = gridView.Columns[columnName];
            if (gridColumn != null)
            {
                // The chained assignment applies the same value to Visible and to
                // ShowInCustomizationForm. A hidden column therefore also disappears from the
                // customization form, so users cannot bring it back there.
                gridColumn.Visible = gridColumn.OptionsColumn.ShowInCustomizationForm = visibility;
            }
        }

        /// <summary>
        /// Maps a score to one of four HTML colours by closed ranges: 0.1–3.9, 4–6.9, 7–8.9 and
        /// 9–10. For example, 5.0 fails the first test and matches the second band. Scores outside
        /// every band, such as 0 or 10.5, fall through to black.
        /// </summary>
        internal static Color GetCvssForeColorByValue(this double score)
        {
            if (score >= 0.1 && score <= 3.9)
            {
                return ColorTranslator.FromHtml("#ffcb0d");
            }

            if (score >= 4 && score <= 6.9)
            {
                return ColorTranslator.FromHtml("#f9a009");
            }

            if (score >= 7 && score <= 8.9)
            {
                return ColorTranslator.FromHtml("#df3d03");
            }

            return score >= 9 && score <= 10 ? ColorTranslator.FromHtml("#cc0500") : Color.Black;
        }

        /// <summary>
        /// The labels are matched exactly and case-sensitively. Any other text, including null,
        /// goes to the default branch and gives black.
        /// </summary>
        internal static Color GetColorByCriticalityText(this string criticality)
        {
            switch (criticality)
            {
                case "Not critical":
                    return Color.Green;
                case "Less critical":
                    return Color.GreenYellow;
                case "Moderately critical":
                    return Color.Gold;
                case "Highly critical":
                    return Color.DarkOrange;
                case "Extremely critical":
                    return Color.Red;
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// Only "Insecure" and "End-Of-Life" get colours; every other state, including null, is
        /// drawn black.
        /// </summary>
        internal static Color GetColorByStateText(this string state)
        {
            switch (state)
            {
                case "Insecure":
                    return Color.Red;
                case "End-Of-Life":
                    return Color.Gold;
                default:
                    return Color.Black;
            }
        }
        internal static Color GetColorByScoreText(this string scoreValue)
        {
            // double.Parse uses the current culture and throws on null or non-numeric text.
            // Callers must pass a number formatted for that culture.
            var score = double.Parse(scoreValue);
            // The bands are checked in ascending order, so the first matching test wins. For
            // example, 79.9 is red, 85 is yellow, and 95 or more, including values above 100, is
            // green.
            if (score < 80)
            {
                return ColorTranslator.FromHtml("#cc0000");
            }

            if (score < 95)
            {
                return ColorTranslator.FromHtml("#ffdb00");
            }

            return Color.Green;
        }

        /// <summary>
        /// Age thresholds are inclusive: 7 days is green, 8 to 21 days is gold, and 22 or more is
        /// red. Zero and negative values also fall in the green branch.
        /// </summary>
        internal static Color GetColorByDetectedDate(this int days)
        {
            if (days <= 7)
                return Color.Green;

            else if (days <= 21)
                return Color.Gold;

            else
                return Color.Red;
        }

        /// <summary>
        /// Writes one line per row, each ended by a newline, holding the ToString of the named
        /// property. An empty sequence returns an empty string.
        /// </summary>
        public static string AppendMultiStringValuesAsText<T>(this IEnumerable<T> dataObject, string propertyName)
        {
            var sb = new StringBuilder();
            foreach (var row in dataObject)
            {
                // The property is resolved on each row's runtime type, so properties declared only
                // on derived types are found. If a row lacks the property, info is null and the
                // next line throws. A null property value also throws when ToString is called.
                var info = row.GetType().GetProperty(propertyName);
                sb.AppendLine(info.GetValue(row).ToString());
            }

            return sb.ToString();
        }
    }
}
