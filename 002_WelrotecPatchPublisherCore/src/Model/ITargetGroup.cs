/*
 * Names a target group. The name can be changed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Welrotec.PatchPublisher.Core.Model
{
    public interface ITargetGroup
    {
        string Name { get; set; }
    }
}
