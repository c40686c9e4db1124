using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.MinsUnit
{
    /// <summary>
    /// A maintenance record of an instrument unit, its own document in the unit container.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class MinsUnitMaintenanceRecord
    {
        public string Id { get; set; }

        public string MinsUnitId { get; set; }

        public string Type { get; set; } = "minsUnitMaintenanceRecord";

        public long RecordedOn { get; set; }
    }
}
