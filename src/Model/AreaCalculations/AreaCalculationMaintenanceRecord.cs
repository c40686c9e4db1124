using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.AreaCalculations
{
    /// <summary>
    /// An area calculation maintenance record, its own document in the unit container.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class AreaCalculationMaintenanceRecord
    {
        public string Id { get; set; }

        public string MinsUnitId { get; set; }

        public string Element { get; set; }

        public string Type { get; set; } = "areaCalculationMaintenanceRecord";

        public long RecordedOn { get; set; }
    }
}
