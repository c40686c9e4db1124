using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Elements
{
    /// <summary>
    /// A maintenance record of elements, stored in the Element container under its type.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ElementMaintenanceRecord
    {
        public string Id { get; set; }

        public string Type { get; set; }

        public long Created { get; set; }
    }
}
