using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.MinsUnit.Detectors
{
    /// <summary>
    /// A gamma detector maintenance record, its own document in the unit container.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class DetectorMaintenanceRecord
    {
        public string Id { get; set; }

        public string MinsUnitId { get; set; }

        public string DetectorId { get; set; }

        public string Type { get; set; } = "detectorMaintenanceRecord";

        public long RecordedOn { get; set; }
    }
}
