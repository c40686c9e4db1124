using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.MinsUnit.Neutrons
{
    /// <summary>
    /// A neutron detector maintenance record, its own document in the unit container.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class NeutronDetectorMaintenanceRecord
    {
        public string Id { get; set; }

        public string MinsUnitId { get; set; }

        public string Type { get; set; } = "ndMaintenanceRecord";

        public long RecordedOn { get; set; }
    }
}
