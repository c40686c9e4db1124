using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Applications.Interest
{
    /// <summary>
    /// The project area section of a project owner interest application, with separate ownership and boundaries timestamps.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectAreaSection
    {
        public long OwnershipUpdatedAt { get; set; }

        public long BoundariesUpdatedAt { get; set; }
    }
}
