using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.MinsUnit.Neutrons
{
    /// <summary>
    /// A neutron generator maintenance record, its own document in the unit container.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class NeutronGeneratorMaintenanceRecord
    {
        public string Id { get; set; }

        public string MinsUnitId { get; set; }

        public string Type { get; set; } = "ngMaintenanceRecord";

        public long RecordedOn { get; set; }
    }
}
