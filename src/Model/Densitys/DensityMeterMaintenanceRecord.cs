using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Densitys
{
    /// <summary>
    /// A density meter maintenance record, its own document in the unit container.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class DensityMeterMaintenanceRecord
    {
        public string Id { get; set; }

        public string MinsUnitId { get; set; }

        public string Type { get; set; } = "densityMeterMaintenanceRecord";

        public long RecordedOn { get; set; }
    }
}
