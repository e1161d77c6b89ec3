/*
 * Two request contexts that store patch view settings, one for the Sps view and one for the Vpm
 * view, both implementing ISvmPatchConfigureViewRequestContext. Each setting is a string property
 * whose Newtonsoft JsonProperty attribute gives its JSON name, so the C# name and the wire name
 * sit together. With NullValueHandling.Ignore, Json.NET leaves any null setting out of the output,
 * so callers set only what they mean to send. Required.Default means no setting has to be present
 * when JSON is read back into the type.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    using Welrotec.PatchPublisher.Core.Model.Patch;

    using Newtonsoft.Json;

    /// <summary>
    /// Sps view settings. Every value is a string rather than a bool or int, so the caller's text
    /// is written to JSON unchanged.
    /// </summary>
    public class SpsPatchViewStoreRequestContext : ISvmPatchConfigureViewRequestContext
    {
        /// <summary>
        /// Every setting below follows this pattern: PropertyName sets the JSON name, and a null
        /// value is left out of the output rather than written as null.
        /// </summary>
        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "sps_lite_page")]
        public string sps_lite_page { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "hide_microsoft_products")]
        public string hide_microsoft_products { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "view_solutions")]
        public string view_solutions { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "show_only_eol_or_insecure")]
        public string show_only_eol_or_insecure { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "only_updatable")]
        public string only_updatable { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "highlight_non_existing")]
        public string highlight_non_existing { get; set; }

        /// <summary>
        /// Computed, never assigned; it tells code using the interface which view these settings
        /// belong to.
        /// </summary>
        public PatchViewType ViewType => PatchViewType.Sps;

        /// <summary>
        /// Get-only and assigned by no constructor in this class, so it reads as null here. Unlike
        /// the Vpm class, it has no JsonProperty attribute.
        /// </summary>
        public string SmartGroupId { get; }
    }

    /// <summary>
    /// Vpm view settings: filter flags, a language selection, deploy types for Windows and Mac
    /// formats, and architectures. Their JSON names match the Description keys on
    /// VpmPatchViewRequestContext, but here the values are strings.
    /// </summary>
    public class VpmPatchViewStoreRequestContext : ISvmPatchConfigureViewRequestContext
    {
        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "download_product_only")]
        public string download_product_only { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "my_environment_product")]
        public string my_environment_product { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "not_my_environment_product")]
        public string not_my_environment_product { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "ready_deploy")]
        public string ready_deploy { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "lang_selected")]
        public string lang_selected { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "mac_download")]
        public string mac_download { get; set; }

        /// <summary>
        /// The only setting whose JSON name, smart_group_id, differs from its C# name. Unlike in
        /// the Sps class it has a setter, so the caller or deserialization can fill it.
        /// </summary>
        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "smart_group_id")]
        public string SmartGroupId { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "vpm_msProductsHiding")]
        public string vpm_msProductsHiding { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "digitally_signed")]
        public string digitally_signed { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "vpm_productspatched")]
        public string vpm_productspatched { get; set; }

        /// <summary>
        /// One setting per installer format follows. Each is sent only when non-null, so an unset
        /// format is missing from the JSON object.
        /// </summary>
        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypeExe")]
        public string deployTypeExe { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypeMsi")]
        public string deployTypeMsi { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypeMsix")]
        public string deployTypeMsix { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypeMsp")]
        public string deployTypeMsp { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypeMsu")]
        public string deployTypeMsu { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypePortable")]
        public string deployTypePortable { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypeWinZipped")]
        public string deployTypeWinZipped { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypeWinOthers")]
        public string deployTypeWinOthers { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypeDmg")]
        public string deployTypeDmg { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypePkg")]
        public string deployTypePkg { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypeMacZipped")]
        public string deployTypeMacZipped { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "deployTypeMacOthers")]
        public string deployTypeMacOthers { get; set; }

        /// <summary>
        /// Architecture settings follow, split into Windows and Mac groups, under the same rule
        /// that null values are left out.
        /// </summary>
        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "archWin64")]
        public string archWin64 { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "archWin32")]
        public string archWin32 { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "archWinArm")]
        public string archWinArm { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "archWinArm64")]
        public string archWinArm64 { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "archWinNeutral")]
        public string archWinNeutral { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "archMacIntel")]
        public string archMacIntel { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "archMacAppleSilicon")]
        public string archMacAppleSilicon { get; set; }

        [JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Ignore, PropertyName = "archMacOthers")]
        public string archMacOthers { get; set; }

        /// <summary>
        /// Always Vpm, so code that works through the interface can tell this context from the Sps
        /// one.
        /// </summary>
        public PatchViewType ViewType => PatchViewType.Vpm;
    }
}
