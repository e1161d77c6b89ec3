using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views.PatchManagement.Output;

namespace Welrotec.PatchPublisher.Extensions
{
    /// <summary>
    /// The wizards' helpers: the package content XML that the wizard pages' controls are written
    /// to (one element per control, named by the control's name), and the path grids.
    /// </summary>
    public static class PackageContentExtensions
    {
        /// <summary>Appends &lt;key&gt;value&lt;/key&gt; to the parent (a null value gives an empty element).</summary>
        public static XmlElement CreateElementByKeyValue(this XmlDocument document, XmlNode parent, string key, object value)
        {
            var element = document.CreateElement(key);
            element.InnerText = value is bool b ? (b ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            (parent ?? document.DocumentElement ?? (XmlNode)document).AppendChild(element);
            return element;
        }

        /// <summary>The text of the control named key.</summary>
        public static XmlElement CreateElementForTextControlByKey<T>(this XmlDocument document, XmlNode parent, Control.ControlCollection controls, string key) where T : Control
            => document.CreateElementByKeyValue(parent, key, controls.FindControlTextByKey<T>(key));

        /// <summary>Whether the check box named key is checked ("true"/"false").</summary>
        public static XmlElement CreateElementForCheckControlByKey<T>(this XmlDocument document, XmlNode parent, Control.ControlCollection controls, string key) where T : CheckEdit
            => document.CreateElementByKeyValue(parent, key, Find<T>(controls, key)?.Checked ?? false);

        /// <summary>The selected index of the radio group named key.</summary>
        public static XmlElement CreateElementForRadioGroupControlByKey(this XmlDocument document, XmlNode parent, Control.ControlCollection controls, string key)
            => document.CreateElementByKeyValue(parent, key, Find<RadioGroup>(controls, key)?.SelectedIndex ?? -1);

        /// <summary>One element per grid row and column pair: Key is the element's name, Value the column's field.</summary>
        public static void CreateElementForApplicabilityPathsGridByKeyValuePair(this XmlDocument document, XmlNode parent, GridView view, IEnumerable<KeyValuePair<string, string>> columns)
        {
            if (view == null)
                return;
            for (int i = 0; i < view.DataRowCount; i++)
            {
                var row = view.GetRow(i);
                if (row is ICheckablePathItem item && !item.Check)
                    continue;
                foreach (var column in columns)
                {
                    var value = Member(row, column.Value);
                    document.CreateElementByKeyValue(parent, column.Key, value is IEnumerable list && !(value is string) ? string.Join(",", list.Cast<object>()) : value);
                }
            }
        }

        /// <summary>One &lt;elementName&gt; per checked grid row, holding the row's field.</summary>
        public static void CreateElementForPackagePathsGridControlByKey(this XmlDocument document, XmlNode parent, GridControl grid, string elementName, string fieldName)
        {
            foreach (var row in Rows(grid))
            {
                if (row is ICheckablePathItem item && !item.Check)
                    continue;
                document.CreateElementByKeyValue(parent, elementName, Member(row, fieldName));
            }
        }

        /// <summary>One &lt;language&gt; per checked language.</summary>
        public static void CreateLanguagesElementForCheckedListBoxControl(this XmlDocument document, XmlNode parent, CheckedListBoxControl languages)
        {
            if (languages == null)
                return;
            foreach (var value in languages.CheckedItemsValues)
                document.CreateElementByKeyValue(parent, "language", value);
        }

        /// <summary>As CreateLanguagesElementForCheckedListBoxControl (the VPM wizard's list).</summary>
        public static void CreateLanguagesElementForVpmCheckedListBoxControl(this XmlDocument document, XmlNode parent, CheckedListBoxControl languages)
            => document.CreateLanguagesElementForCheckedListBoxControl(parent, languages);

        /// <summary>One &lt;parameter&gt; per checked optional parameter.</summary>
        public static void CreateParameterGroupElementForCheckedListBoxControl(this XmlDocument document, XmlNode parent, CheckedListBoxControl parameters)
        {
            if (parameters == null)
                return;
            foreach (var value in parameters.CheckedItemsValues)
                document.CreateElementByKeyValue(parent, "parameter", value);
        }

        /// <summary>A &lt;parameter&gt; with the radio group's chosen value.</summary>
        public static void CreateParameterGroupElementForRadioGroupControl(this XmlDocument document, XmlNode parent, RadioGroup parameters)
        {
            if (parameters?.EditValue != null)
                document.CreateElementByKeyValue(parent, "parameter", parameters.EditValue);
        }

        /// <summary>The texts of the parent element's child elements of the given name (a saved template's XML).</summary>
        public static List<string> GetChildElementsByParentFromPackageContent(this XmlDocument document, string parentName, string childName)
        {
            var parent = document?.DocumentElement?.SelectSingleNode(parentName) ?? document?.SelectSingleNode("//" + parentName);
            return parent?.SelectNodes(childName)?.Cast<XmlNode>().Select(n => n.InnerText).ToList() ?? new List<string>();
        }

        /// <summary>The value of the element at the path below the root, or the type's default when it is missing.</summary>
        public static T GetElementValueByNameFromPackageContent<T>(this XmlDocument document, string path)
        {
            var text = document?.DocumentElement?.SelectSingleNode(path)?.InnerText;
            if (string.IsNullOrEmpty(text))
                return default;
            if (typeof(T) == typeof(bool))
                return (T)(object)(text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase));
            return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>The text of the control named key ("" when there is none).</summary>
        public static string FindControlTextByKey<T>(this Control.ControlCollection controls, string key) where T : Control
            => Find<T>(controls, key)?.Text ?? string.Empty;

        /// <summary>The tag of the control named key, as text.</summary>
        public static string FindControlTagByKey<T>(this Control.ControlCollection controls, string key) where T : Control
            => Find<T>(controls, key)?.Tag?.ToString();

        /// <summary>Whether the check box named key on the page is checked.</summary>
        public static bool GetCheckedStateFromWizardPageControl(this WizardPage page, string key)
            => Find<CheckEdit>(page.Controls, key)?.Checked ?? false;

        /// <summary>Whether the radio group named key on the page has its first choice ("Yes") selected.</summary>
        public static bool IsRadioGroupSelectionYes(this WizardPage page, string key)
            => Find<RadioGroup>(page.Controls, key)?.SelectedIndex == 0;

        /// <summary>Adds a path the user chose to the applicability paths grid.</summary>
        public static void AddSingleApplicabilityPath(this GridControl grid, FilePathToInclude path)
        {
            if (path == null || string.IsNullOrWhiteSpace(path.Path))
                return;
            grid.AddApplicabilityImportPathsAndRefreshDataSource(new List<FileDef> { new FileDef { Path = path.Path, Csidl = new List<string>(), Count = "User Added Path", Check = true } });
        }

        /// <summary>Adds the paths to the applicability paths grid (those it holds already are skipped).</summary>
        public static void AddApplicabilityImportPathsAndRefreshDataSource(this GridControl grid, IEnumerable<FileDef> paths)
        {
            var rows = grid.DataSource as List<FileDef> ?? new List<FileDef>(Rows(grid).OfType<FileDef>());
            foreach (var path in paths)
                if (!rows.Any(r => string.Equals(r.Path, path.Path, StringComparison.OrdinalIgnoreCase)))
                    rows.Add(path);
            grid.DataSource = rows;
            grid.RefreshDataSource();
        }

        /// <summary>Adds the file to the package files grid, or removes it.</summary>
        public static void AddOrRemoveSinglePathAndRefreshDataSource(this GridControl grid, FilePathToInclude path, bool remove = false)
        {
            var rows = grid.DataSource as List<FilePathToInclude> ?? new List<FilePathToInclude>(Rows(grid).OfType<FilePathToInclude>());
            if (remove)
                rows.Remove(path);
            else if (path != null && !string.IsNullOrWhiteSpace(path.Path))
                rows.Add(path);
            grid.DataSource = rows;
            grid.RefreshDataSource();
        }

        /// <summary>Puts the edited file in place of the row.</summary>
        public static void EditSinglePathAndRefreshDataSource(this GridControl grid, FilePathToInclude row, FilePathToInclude edited)
        {
            var rows = grid.DataSource as List<FilePathToInclude> ?? new List<FilePathToInclude>(Rows(grid).OfType<FilePathToInclude>());
            var index = rows.IndexOf(row);
            if (index >= 0 && edited != null)
                rows[index] = edited;
            grid.DataSource = rows;
            grid.RefreshDataSource();
        }

        /// <summary>
        /// True when every checked row of the grid has a path with no characters a path can't
        /// hold, and (with a pattern) matching it.
        /// </summary>
        public static bool DoGridPathValidate(this GridControl grid, string pattern)
        {
            foreach (var item in Rows(grid).OfType<ICheckablePathItem>().Where(i => i.Check))
            {
                if (string.IsNullOrWhiteSpace(item.Path) || item.Path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0 || item.Path.IndexOfAny(new[] { '*', '?', '"', '<', '>', '|' }) >= 0)
                    return false;
                if (!string.IsNullOrEmpty(pattern) && !System.Text.RegularExpressions.Regex.IsMatch(item.Path, pattern))
                    return false;
            }
            return true;
        }

        /// <summary>The builder of the package content for the wizard's kind of package.</summary>
        public static IPackageContentBuilder GetPackageContentBuilder(this SpsPackageType packageType, SpsPackageInfo packageInfo, Product product, PublishType publishType, Action<string, int, bool> reportMessage)
        {
            switch (packageType)
            {
                case SpsPackageType.AgentDeployment:
                    return new AgentDeploymentPackageContentBuilder(packageInfo, packageType, reportMessage);
                case SpsPackageType.Custom:
                    return new CustomPackageContentBuilder(packageInfo, packageType, publishType, reportMessage);
                default:
                    return new SpsPackageContentBuilder(packageInfo, product, packageType, publishType, reportMessage);
            }
        }

        /// <summary>The applicability path of the SVM agent (the agent deployment wizard's fixed rule).</summary>
        public static FileDefinitionPathResult GetAgentDeploymentFileDefPathResult(this SpsPackageType packageType) => new FileDefinitionPathResult
        {
            MinimumVersion = "1.0.0.0",
            Rows = new List<FileDef>
            {
                new FileDef { Path = "%ProgramFiles%\\Welrotec\\SVM Agent\\csia.exe", Csidl = new List<string> { "CSIDL_PROGRAM_FILES" }, Count = "1", Check = true }
            }
        };

        /// <summary>The sps.exe argument that selects the script's language (none for JavaScript).</summary>
        public static string CmdLineArg(this SpsScriptType? type) => type == SpsScriptType.vbs ? "--vbscript" : type == SpsScriptType.ps1 ? "--powershell" : string.Empty;

        /// <summary>The file name the script is written to.</summary>
        public static string ScriptFile(this SpsScriptType? type) => type == SpsScriptType.vbs ? "sps.vbs" : type == SpsScriptType.ps1 ? "sps.ps1" : "sps.js";

        /// <summary>The console stub sps.exe wraps the script with.</summary>
        public static string StubExeFile(this SpsScriptType? type) => type == SpsScriptType.ps1 ? "psstub.exe" : "stub.exe";

        private static T Find<T>(Control.ControlCollection controls, string key) where T : Control
            => controls?.Find(key, true).OfType<T>().FirstOrDefault();

        private static IEnumerable<object> Rows(GridControl grid)
        {
            var source = grid?.DataSource is IListSource listSource ? listSource.GetList() : grid?.DataSource as IEnumerable;
            return source == null || source is string ? Enumerable.Empty<object>() : source.Cast<object>();
        }

        private static object Member(object row, string name)
            => row == null || string.IsNullOrEmpty(name) ? null : TypeDescriptor.GetProperties(row)[name]?.GetValue(row);
    }
}
