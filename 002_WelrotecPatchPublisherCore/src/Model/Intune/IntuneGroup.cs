using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Intune
{
    /// <summary>
    /// An Azure AD group that Intune apps can be assigned to. Id is the group's object id; the
    /// group grids bind "Id", "Name" and the check box field "Selected".
    /// </summary>
    public class IntuneGroup : ITargetGroup
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("selected")]
        public bool Selected { get; set; }

        public IntuneGroup()
        { }

        public IntuneGroup(string id, string name, bool selected)
        {
            this.Id = id;
            this.Name = name;
            this.Selected = selected;
        }
    }
}
