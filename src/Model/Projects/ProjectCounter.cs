using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects
{
    /// <summary>
    /// The stored counter used to number projects.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectCounter
    {
        public string Id { get; set; }
    }
}
