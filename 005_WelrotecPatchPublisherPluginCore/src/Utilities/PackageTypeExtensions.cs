/*
 * Sorts PackageType values into feature and distribution-system groups by fixed membership lists
 * built on the In helper, and extracts a file's icon as ICO bytes. The groups overlap, so one type
 * can belong to several; eptMSI, for instance, counts for Intune, SCCM and Altiris at once.
 * Changing one list affects only that predicate.
 */
using System;
using System.Drawing;
using System.IO;

namespace Welrotec.PatchPublisher.Plugin.Core.Utilities
{
	public static class PackageTypeExtensions
	{
		/// <summary>
		/// Types are listed explicitly in the switch; any type not named, including eptIPSW,
		/// eptIntunewin, eptPKG and eptDMG, falls through to false.
		/// </summary>
		public static bool HasDetailView(this PackageType packageType)
		{
			switch (packageType)
			{
				case PackageType.eptMSI:
				case PackageType.eptEXE:
				case PackageType.eptAppV:
				case PackageType.eptAppx:
				case PackageType.eptIOS:
				case PackageType.eptAPK:
				case PackageType.eptIOSDL:
				case PackageType.eptAPKDL:
				case PackageType.eptAPPXDL:
				case PackageType.eptXAPDL:
                case PackageType.eptAppxC:
                case PackageType.eptPS1:
                case PackageType.eptMSIX:
                case PackageType.ept7z:
                case PackageType.eptZip:
                    return true;

				default:
					return false;
			}
		}


		public static bool Is7zType(this PackageType packageType)
		{
			return packageType == PackageType.ept7z;
		}
		public static bool IsZipType(this PackageType packageType)
		{
			return packageType == PackageType.eptZip;
		}
		/// <summary>
		/// True only for ept7z and eptZip, the union of Is7zType and IsZipType.
		/// </summary>
		public static bool IsArchiveType(this PackageType packageType)
		{
			return packageType.In(
				PackageType.ept7z,
				PackageType.eptZip);
		}
		public static bool IsIntuneType(this PackageType packageType)
		{
			return packageType.In(
				PackageType.eptMSI,
				PackageType.eptIntunewin,
				PackageType.eptMSIX,
				PackageType.ept7z,
				PackageType.eptZip);
		}
		/// <summary>
		/// Accepts eptIPSW, although HasDetailView returns false for it.
		/// </summary>
		public static bool IsSCCMType(this PackageType packageType)
		{
			return packageType.In(
				PackageType.eptMSI,
				PackageType.eptAppV,
				PackageType.eptEXE,
				PackageType.eptAppx,
				PackageType.eptIOS,
				PackageType.eptIPSW,
				PackageType.eptAPK,
				PackageType.eptIOSDL,
				PackageType.eptAPKDL,
				PackageType.eptAPPXDL,
				PackageType.eptXAPDL, 
				PackageType.eptAppxC,
				PackageType.eptPS1,
                PackageType.eptMSIX,
                PackageType.ept7z,
                PackageType.eptZip);
		}

		public static bool IsAltirisType(this PackageType packageType)
		{
			return packageType.In(
				PackageType.eptMSI,
				PackageType.eptEXE,
                PackageType.eptPS1);
        }

		public static bool IsCasperType(this PackageType packageType)
		{
			return packageType.In(
				PackageType.eptPKG,
				PackageType.eptDMG);
		}
		public static bool IsCitrixServerType(this PackageType packageType)
		{
			return packageType.In(PackageType.eptAppV, PackageType.eptCitrix);
		}

		public static bool IsDeepLinkType(this PackageType packageType)
		{
			return packageType.In(
				PackageType.eptIOSDL,
				PackageType.eptAPKDL,
				PackageType.eptAPPXDL,
				PackageType.eptXAPDL,
				PackageType.eptAppDL);
		}

        /// <summary>
        /// Covers the deep-link types except eptAppDL, which IsDeepLinkType includes.
        /// </summary>
        public static bool SupportsTest(this PackageType packageType)
        {
            return packageType.In(
                PackageType.eptIOSDL,
                PackageType.eptAPKDL,
                PackageType.eptAPPXDL,
                PackageType.eptXAPDL);
        }

        /// <summary>
        /// Returns ICO-format bytes or null: a .ico file is loaded directly, and any other file
        /// yields the icon the system associates with it.
        /// </summary>
        public static byte[] ExtractIcon(string fileName)
		{
			// Path.GetExtension gives null for a null name and EqualsIgnoreCase turns that into
			// false, so a null name takes the second branch, where the exception is caught and
			// null is returned.
			if (Path.GetExtension(fileName).EqualsIgnoreCase(".ico"))
			{
				try
				{
					var icon = new System.Drawing.Icon(fileName);
					var iconStream = new MemoryStream();
					icon.Save(iconStream);
					return iconStream.GetBuffer();
				}
				catch (Exception)
				{
					// In case anything goes wrong loading the ICO file, we don't want to break anything
					// Quietly return null because it is not vital that the icon of the package gets shown
					// We don't want to prompt an exception toast for this
					return null;
				}
			}
			else
			{
				try
				{
					// Any failure here, such as a missing file, is swallowed as well, leaving the
					// null return below.
					using (System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(fileName))
					{
						var iconStream = new MemoryStream();
						icon.Save(iconStream);
						return iconStream.GetBuffer();
					}
				}
				catch { }

				return null;
			}
		}
	}
}
