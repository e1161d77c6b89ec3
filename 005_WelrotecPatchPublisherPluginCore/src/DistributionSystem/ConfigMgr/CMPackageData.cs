/*
 * Holds the metadata of one package for ConfigMgr: MSI identity fields, file details, support
 * files and application and deployment identifiers. Most setters go through ValidateAndSet with
 * _mergeValues, which when merging only fills a field still at its type default (null, 0 or
 * DateTime.MinValue) and otherwise replaces it outright. Transforms and Patches are filtered out
 * of SupportFiles by extension, and ImportProperties hands out the internal dictionary itself, so
 * edits made through it change this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welrotec.PatchPublisher.Plugin.Core.Utilities;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.ConfigMgr
{
	public class CMPackageData : IPackageData, IDisposable
	{
		private readonly bool _mergeValues;

		// Keys is Property Name, Value is Property Value
		// i.e. { PRODUCTVERSION, 11.8.2.0 }
		private readonly Dictionary<string, string> _propertyValueByPropertyName = new Dictionary<string, string>();
		private string _packageCode;
		private string _systemConnectionName;
		private List<string> _supportFiles;
		private string _groupPath;
		private string _productCode;
		private string _upgradeCode;
		private string _productVersion;
		private string _productName;
		private string _manufacturer;
		private string _comments;
		private string _fileName;
		private int _productLanguage;
		private DateTime _fileModifiedDate;
		private String _displayedProductName;
		private DateTime _importDate;
		private string _originalMSIFileName;
		private string _originalPackageLocation;
		private byte[] _icon;
		private int _pkgType;
		private string _deploymentID;
		private string _deploymentScopeID;
		private string _applicationName;
		private int _applicationRevision;
		private string _applicationID;
		private string _applicationScopeID;

		#region IPackageData implementation
		public string Categories { get; set; }
		public string GroupPath
		{
			get { return _groupPath; }
			set { _groupPath = _groupPath.ValidateAndSet(value, _mergeValues); }
		}
		/// <summary>
		/// Built anew from SupportFiles on each read, so adding to the returned list leaves
		/// SupportFiles unchanged; e.g. files a.msi, b.MST and c.mst give [b.MST, c.mst].
		/// </summary>
		public List<string> Transforms => GetSupportFiles(".mst").ToList();

		/// <summary>
		/// Same filtering as Transforms, using the .msp extension.
		/// </summary>
		public List<string> Patches => GetSupportFiles(".msp").ToList();
		public List<string> SupportFiles
		{
			get { return _supportFiles; }
			// When merging, a list that is already set is kept whole; the new list is never
			// appended to it.
			set { _supportFiles = _supportFiles.ValidateAndSet(value, _mergeValues); }
		}

		// This is used by ConfigMgr to pristinely track and import all properties
		// When the package is created. The dictionary will be initially filled with the original and
		// valid Key-Value pairs before any transformations are done by the publisher. The dictionary can be further edited
		// but ConfigMgr will verify the properties are what they were before adding the package to ConfigMgr
		public Dictionary<string, string> ImportProperties => _propertyValueByPropertyName;

		public int ExistingPackageId
		{
			get; set;
		}
		public int PackageId
		{
			get;
			set;
		}

		public string SystemConnectionName
		{
			get { return _systemConnectionName; }
			set { _systemConnectionName = _systemConnectionName.ValidateAndSet(value, _mergeValues); }
		}
		public int TemplateID
		{
			get; set;
		}

		#endregion IPackageData implementation

		#region Properties
		public string PackageCode
		{
			get { return _packageCode; }
			set { _packageCode = _packageCode.ValidateAndSet(value, _mergeValues); }
		}

		public string ProductCode
		{
			get { return _productCode; }
			set { _productCode = _productCode.ValidateAndSet(value, _mergeValues); }
		}
		public string UpgradeCode
		{
			get { return _upgradeCode; }
			set { _upgradeCode = _upgradeCode.ValidateAndSet(value, _mergeValues); }
		}

		public string ProductVersion
		{
			get { return _productVersion; }
			set { _productVersion = _productVersion.ValidateAndSet(value, _mergeValues); }
		}

		public string ProductName
		{
			get { return _productName; }
			set { _productName = _productName.ValidateAndSet(value, _mergeValues); }
		}

		public string Manufacturer
		{
			get { return _manufacturer; }
			set { _manufacturer = _manufacturer.ValidateAndSet(value, _mergeValues); }
		}

		/// <summary>
		/// As an int its unset value is 0, so when merging a language of 0 counts as unset and can
		/// be replaced.
		/// </summary>
		public int ProductLanguage
		{
			get { return _productLanguage; }
			set { _productLanguage = _productLanguage.ValidateAndSet(value, _mergeValues); }
		}

		public string FileName
		{
			get { return _fileName; }
			set { _fileName = _fileName.ValidateAndSet(value, _mergeValues); }
		}
		public string Comments
		{
			get { return _comments; }
			set { _comments = _comments.ValidateAndSet(value, _mergeValues); }
		}

		/// <summary>
		/// DateTime defaults to DateTime.MinValue, which merging treats as not yet set.
		/// </summary>
		public DateTime ImportDate
		{
			get { return _importDate; }
			set { _importDate = _importDate.ValidateAndSet(value, _mergeValues); }
		}

		public DateTime FileModifiedDate
		{
			get { return _fileModifiedDate; }
			set { _fileModifiedDate = _fileModifiedDate.ValidateAndSet(value, _mergeValues); }
		}

		public string DisplayedProductName
		{
			get { return _displayedProductName; }
			set { _displayedProductName = _displayedProductName.ValidateAndSet(value, _mergeValues); }
		}

		public string OriginalMSIFileName
		{
			get { return _originalMSIFileName; }
			set { _originalMSIFileName = _originalMSIFileName.ValidateAndSet(value, _mergeValues); }
		}

		public string OriginalPackageLocation
		{
			get { return _originalPackageLocation; }
			set { _originalPackageLocation = _originalPackageLocation.ValidateAndSet(value, _mergeValues); }
		}

		/// <summary>
		/// The array is compared with null by reference, so when merging any existing array, even
		/// an empty one, is kept.
		/// </summary>
		public Byte[] Icon
		{
			get { return _icon; }
			set { _icon = _icon.ValidateAndSet(value, _mergeValues); }
		}

		public int PkgType
		{
			get { return _pkgType; }
			// Assigned directly without ValidateAndSet, so it is overwritten whatever the merge
			// setting.
			set { _pkgType = value; }
		}

		#endregion Properties

		#region ConfigMgr Application/DeploymentType Methods
		/// <summary>
		/// The application and deployment identifiers follow the same merge rule;
		/// CMApplicationRevision, an int, counts 0 as unset.
		/// </summary>
		public string CMApplicationID
		{
			get { return _applicationID; }
			set { _applicationID = _applicationID.ValidateAndSet(value, _mergeValues); }
		}

		public string CMScopeID
		{
			get { return _applicationScopeID; }
			set { _applicationScopeID = _applicationScopeID.ValidateAndSet(value, _mergeValues); }
		}

		public int CMApplicationRevision
		{
			get { return _applicationRevision; }
			set { _applicationRevision = _applicationRevision.ValidateAndSet(value, _mergeValues); }
		}

		public string CMApplicationName
		{
			get { return _applicationName; }
			set { _applicationName = _applicationName.ValidateAndSet(value, _mergeValues); }
		}

		public string CMDeploymentID
		{
			get { return _deploymentID; }
			set { _deploymentID = _deploymentID.ValidateAndSet(value, _mergeValues); }
		}

		public string CMDeploymentScopeID
		{
			get { return _deploymentScopeID; }
			set { _deploymentScopeID = _deploymentScopeID.ValidateAndSet(value, _mergeValues); }
		}

		#endregion ConfigMgr Application/DeploymentType Methods


		/// <summary>
		/// Matches the end of each name case-insensitively, which is why Transforms and Patches
		/// pass the extension with its dot; a null SupportFiles gives an empty sequence instead of
		/// an exception.
		/// </summary>
		public IEnumerable<string> GetSupportFiles(string extension)
		{
			return SupportFiles?.Where(file => file.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase)) ?? new List<string>();
		}

		/// <summary>
		/// Holds nothing to release; the empty body lets the type be used wherever IDisposable is
		/// expected, such as a using block.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
