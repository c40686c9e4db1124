using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Elements
{
    /// <summary>
    /// A shifting configuration, a document of the Element container without a display name.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ShiftingConfiguration
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }
    }
}
