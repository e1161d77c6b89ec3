/*
 * Newtonsoft.Json models for a Workspace ONE application assignment payload. AssignmentDetails
 * wraps one Distribution together with a priority and a list of excluded smart groups, and
 * Distribution carries the per-assignment delivery, restriction and installer-deferral settings.
 * List and nested-object members are created when the object is constructed, so a new instance
 * serializes them as empty arrays or default objects rather than null. Members with a JsonProperty
 * attribute are serialized under that exact key, whether they are properties or public fields.
 */
namespace WorkspaceOnePlugin.AssigmentModels
{
	using System.Collections.Generic;
	using Newtonsoft.Json;

	public class AssignmentDetails
	{
		[JsonProperty("distribution")]
		public Distribution Distribution { get; set; }

		[JsonProperty("priority")]
		public int Priority { get; set; }

		/// <summary>
		/// Starts as an empty list, so an assignment without exclusions is sent as [] rather than
		/// null.
		/// </summary>
		[JsonProperty("excluded_smart_groups")]
		public List<string> ExcludedSmartGroups = new List<string>();
	}

	public class Distribution
	{
		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }

		[JsonProperty("smart_groups")]
		public List<string> SmartGroupIds = new List<string>();

		/// <summary>
		/// The JSON keys mix snake_case and camelCase, as here and in appAssignmentUIDataModel and
		/// sendAppConfig, and are sent exactly as written.
		/// </summary>
		[JsonProperty("smartGroupNames")]
		public List<string> SmartGroupNames = new List<string>();

		[JsonProperty("application_transforms")]
		public List<string> ApplicationTransforms = new List<string>();

		[JsonProperty("app_delivery_method")]
		public string AppDeliveryMethod { get; set; }

		/// <summary>
		/// VppAppDetails, Restriction and Tunnel are created up front, so they serialize as objects
		/// even when nothing sets them.
		/// </summary>
		[JsonProperty("vpp_app_details")]
		public VppAppDetails VppAppDetails = new VppAppDetails();

		/// <summary>
		/// Defaults to true, so a new Distribution is sent as the default assignment unless a
		/// caller sets it to false.
		/// </summary>
		[JsonProperty("is_default_assignment")]
		public bool IsDefaultAssignment = true;

		[JsonProperty("restriction")]
		public Restriction Restriction = new Restriction();

		[JsonProperty("tunnel")]
		public Tunnel Tunnel = new Tunnel();

		[JsonProperty("pre_release_version")]
		public int PreReleaseVersion { get; set; }

		[JsonProperty("application_configuration")]
		public List<string> ApplicationConfiguration = new List<string>();

		[JsonProperty("app_track_id")]
		public string AppTrackId { get; set; }

		[JsonProperty("application_attributes")]
		public List<string> ApplicationAttributes = new List<string>();

		[JsonProperty("auto_update_devices_with_previous_versions")]
		public bool AppUpdateDevicesWithPreviousVersions { get; set; }

		[JsonProperty("display_in_app_catalog")]
		public bool DisplayInAppCatalog { get; set; }

		[JsonProperty("requires_approval")]
		public bool RequiresApproval { get; set; }

		[JsonProperty("effective_date")]
		public string EffectiveDate { get; set; }

		[JsonProperty("hide_notifications")]
		public bool HideNotifications { get; set; }

		[JsonProperty("installer_deferral_allowed")]
		public bool InstalleDeferralAllowed { get; set; }

		[JsonProperty("installer_deferral_interval")]
		public int InstallerDeferralInterval { get; set; }

		/// <summary>
		/// The exit code and max count are strings, unlike the integer interval, so they serialize
		/// as JSON strings.
		/// </summary>
		[JsonProperty("installer_deferral_exit_code")]
		public string InstallerDeferralExitCode { get; set; }

		[JsonProperty("installer_deferral_max_count")]
		public string InstallerDeferralMaxCount { get; set; }

		[JsonProperty("appAssignmentUIDataModel")]
		public string AppAssignmentUIDataModel { get; set; }

		[JsonProperty("is_dynamic_template_saved")]
		public bool IsDynamicTemplateSaved { get; set; }

		[JsonProperty("app_profiles_mapping")]
		public List<string> AppProfilesMapping = new List<string>();

		[JsonProperty("sendAppConfig")]
		public bool SendAppConfig { get; set; }
	}
}
