using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Elements
{
    /// <summary>
    /// An element document in the Element container, partitioned by its type.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Element
    {
        public string Id { get; set; }

        public string Type { get; set; } = "element";

        public string DisplayName { get; set; }

        public bool IsActive { get; set; }

        public long UpdatedAt { get; set; }
    }
}
