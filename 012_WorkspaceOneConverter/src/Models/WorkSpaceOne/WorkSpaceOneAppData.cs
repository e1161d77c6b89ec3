/*
 * Application record serialized under property names that match the C# names. Most string members
 * are left out when null. BlobId and LocationGroupId start as empty strings, so they are written
 * as "" unless set to null. ApplicationSource and UploadViaLink are always written, and under
 * default settings the three option objects are written even when null.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;


namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class WorkSpaceOneAppData
	{
		[JsonProperty("ApplicationUniqueId", NullValueHandling = NullValueHandling.Ignore)]
		public string ApplicationUniqueId { get; set; }

		[JsonProperty("ApplicationSource")]
		public int ApplicationSource { get; set; }

		[JsonProperty("BundleId", NullValueHandling = NullValueHandling.Ignore)]
		public string BundleId { get; set; }

		[JsonProperty("BlobId", NullValueHandling = NullValueHandling.Ignore)]
		public string BlobId { get; set; } = String.Empty;

		[JsonProperty("UploadViaLink")]
		public bool UploadViaLink { get; set; }

		[JsonProperty("LocationGroupId", NullValueHandling = NullValueHandling.Ignore)]
		public string LocationGroupId { get; set; } = String.Empty;

		[JsonProperty("ActualFileVersion", NullValueHandling = NullValueHandling.Ignore)]
		public string ActualFileVersion { get; set; }

		/// <summary>
		/// With DefaultValueHandling.Ignore, a value of -1 is omitted on write while 0 is written.
		/// Reading does not apply -1, so a missing Criticality stays 0.
		/// </summary>
		[JsonProperty("Criticality", DefaultValueHandling = DefaultValueHandling.Ignore)]
		[DefaultValue(-1)]
		public int Criticality { get; set; }

		[JsonProperty("ImportSource", NullValueHandling = NullValueHandling.Ignore)]
		public string ImportSource { get; set; }

		[JsonProperty("DeviceType", NullValueHandling = NullValueHandling.Ignore)]
		public string DeviceType { get; set; }

		[JsonProperty("ApplicationName", NullValueHandling = NullValueHandling.Ignore)]
		public string ApplicationName { get; set; }

		[JsonProperty("BuildVersion", NullValueHandling = NullValueHandling.Ignore)]
		public string BuildVersion { get; set; }

		[JsonProperty("AppVersion", NullValueHandling = NullValueHandling.Ignore)]
		public string AppVersion { get; set; }

		[JsonProperty("PushMode", NullValueHandling = NullValueHandling.Ignore)]
		public string PushMode { get; set; }

		[JsonProperty("SupportedProcessorArchitecture", NullValueHandling = NullValueHandling.Ignore)]
		public string SupportedProcessorArchitecture { get; set; }

		[JsonProperty("SupportedModels")]
		public SupportedModel SupportedModels { get; set; }

		[JsonProperty("DeploymentOptions")]
		public DeploymentOptions DeploymentOptions { get; set; }

		[JsonProperty("FilesOptions")]
		public FilesOptions FilesOptions { get; set; }
	}
}
