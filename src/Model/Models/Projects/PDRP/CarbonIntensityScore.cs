using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Models.Projects.PDRP
{
    /// <summary>
    /// The carbon intensity score of one product in a project design review plan, partitioned by plan id.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class CarbonIntensityScore
    {
        public string Id { get; set; }

        public string PdrpId { get; set; }

        public string Product { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
