/*
 * Holds one Tanium computer group for a selection list: integer id, name and whether it is chosen;
 * the full constructor only copies those three values.
 */
namespace Welrotec.PatchPublisher.Core.Model.Tanium
{
    /// <summary>
    /// A Tanium computer group as offered for selection.
    /// </summary>
    public class TaniumComputerGroups : ITargetGroup
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool Selected { get; set; }

        public TaniumComputerGroups()
        { }

        public TaniumComputerGroups(int id, string name, bool selected)
        {
            this.Id = id;
            this.Name = name;
            this.Selected = selected;
        }
    }
}
