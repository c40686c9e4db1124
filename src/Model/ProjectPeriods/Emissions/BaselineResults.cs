using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.ProjectPeriods.Emissions
{
    /// <summary>
    /// The baseline results of a project period.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class BaselineResults
    {
        public double Claim { get; set; }
    }
}
