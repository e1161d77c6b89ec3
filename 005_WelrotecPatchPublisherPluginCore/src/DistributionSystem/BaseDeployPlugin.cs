/*
 * Base for deploy plugins: it turns the module Guid into the string PluginId and adds static
 * helpers that convert loosely typed values with the invariant culture.
 */
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Plugin.Core.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem
{
	public abstract class BaseDeployPlugin : BasePlugin
	{
		public BaseDeployPlugin(string moduleName, Guid moduleGuid)
			 : base(moduleName, moduleGuid.ToString())
		{
		}


		/// <summary>
		/// Takes the value from the first row holding colName, so later rows are ignored and First
		/// throws if no row has it; e.g. rows [{A:1},{B:"2"}] with colName B and int T give 2.
		/// </summary>
		public static T GetValueByColumnName<T>(string colName, List<Dictionary<string, object>> rows) where T : IConvertible
		{
			object value = null;
			rows.First(row => row.TryGetValue(colName, out value));
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Null gives defaultValue; for an enum T the value's text is first parsed as a member name
		/// or number.
		/// </summary>
		public static T CheckAndSetValue<T>(object value, T defaultValue)
		{
			if (value == null)
			{
				value = defaultValue;
			}
			else
			{
				value = typeof(T).IsEnum ? Enum.Parse(typeof(T), value.ToString()) : value;
			}
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
	}
}
