using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;

namespace Welrotec.PatchPublisher.Controls.Core
{
    /// <summary>The program's grid.</summary>
    public class ASGridControl : GridControl
    {
    }

    /// <summary>
    /// The program's tree: rows are ASTreeListView items, joined by ID and ParentID; a row whose
    /// ParentID matches no ID is a root.
    /// </summary>
    public class ASTreeListControl : TreeList
    {
        public ASTreeListControl()
        {
            KeyFieldName = nameof(ViewModels.ASTreeListView.ID);
            ParentFieldName = nameof(ViewModels.ASTreeListView.ParentID);
            RootValue = -1;
        }
    }

    /// <summary>A look-up whose rows are key/value pairs: the key is the value, the value the text.</summary>
    public class ASLookUpEdit : LookUpEdit
    {
        public static void SetLookUpEdit(LookUpEdit lookUpEdit, IDictionary<string, string> items)
        {
            lookUpEdit.Properties.Columns.Clear();
            lookUpEdit.Properties.ValueMember = "Key";
            lookUpEdit.Properties.DisplayMember = "Value";
            lookUpEdit.Properties.DataSource = items.ToList();
        }
    }

    /// <summary>A radio group whose items are the given texts, valued by their index.</summary>
    public class ASRadioGroup : RadioGroup
    {
        public static void CreateRadioGroup(RadioGroup radioGroup, List<string> descriptions)
        {
            radioGroup.Properties.Items.Clear();
            radioGroup.Properties.Items.AddRange(descriptions.Select((d, i) => new RadioGroupItem(i, d)).ToArray());
        }
    }

    /// <summary>The choices of the subscription form's look-ups (value = what the SVM server stores).</summary>
    public static class PatchSubscriberLookUpEdit
    {
        public static Dictionary<string, string> AdvisoryCVSSScoreCollection { get; } =
            Enumerable.Range(0, 11).ToDictionary(i => i.ToString(), i => i == 0 ? "Any" : $"{i}.0 or higher");

        public static Dictionary<string, string> CriticalityCollection { get; } = new Dictionary<string, string>
        {
            { "1", "Extremely critical" },
            { "2", "Highly critical" },
            { "3", "Moderately critical" },
            { "4", "Less critical" },
            { "5", "Not critical" },
        };

        public static Dictionary<string, string> ThreatScoreCollection { get; } =
            Enumerable.Range(0, 10).ToDictionary(i => (i * 10).ToString(), i => i == 0 ? "Any" : $"{i * 10} or higher");
    }
}

namespace Welrotec.PatchPublisher.Controls.Core.ViewModels
{
    /// <summary>One row of an ASTreeListControl.</summary>
    public class ASTreeListView
    {
        public ASTreeListView(int id, int parentId, string name, object data, bool isChecked)
        {
            ID = id;
            ParentID = parentId;
            Name = name;
            Data = data;
            Checked = isChecked;
        }

        public int ID { get; set; }

        public int ParentID { get; set; }

        public string Name { get; set; }

        public object Data { get; set; }

        public bool Checked { get; set; }
    }
}
