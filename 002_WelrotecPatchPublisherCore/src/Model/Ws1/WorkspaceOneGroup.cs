namespace Welrotec.PatchPublisher.Core.Model.Ws1
{
    /// <summary>
    /// A Workspace ONE organization group or smart group as offered for selection.
    /// </summary>
    public class WorkspaceOneGroup : ITargetGroup
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public bool Selected { get; set; }

        public WorkspaceOneGroup()
        { }

        public WorkspaceOneGroup(string id, string name, bool selected)
        {
            this.Id = id;
            this.Name = name;
            this.Selected = selected;
        }
    }
}
