using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.MinsUnit.GPSs
{
    /// <summary>
    /// A GPS maintenance record, its own document in the unit container.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class GPSMaintenanceRecord
    {
        public string Id { get; set; }

        public string MinsUnitId { get; set; }

        public string Type { get; set; } = "gpsMaintenanceRecord";

        public long RecordedOn { get; set; }
    }
}
