using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Formulas
{
    /// <summary>
    /// A formula maintenance record for one element, its own document in the unit container.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class FormulaMaintenanceRecord
    {
        public string Id { get; set; }

        public string MinsUnitId { get; set; }

        public string Element { get; set; }

        public string Type { get; set; } = "formulaMaintenanceRecord";

        public long RecordedOn { get; set; }
    }
}
