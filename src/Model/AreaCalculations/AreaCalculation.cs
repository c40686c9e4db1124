using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.AreaCalculations
{
    /// <summary>
    /// The area calculation of a unit for one element, kept in the unit's areaCalculations list.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class AreaCalculation
    {
        public string Id { get; set; }

        public MinsUnit.MinsUnit MinsUnit { get; set; }

        public string Element { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
