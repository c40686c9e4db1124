using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects.PDRP
{
    /// <summary>
    /// A recorded change to a project design review plan, partitioned by project period id.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class PDRPChangeRecord
    {
        public string Id { get; set; }

        public string ProjectPeriodId { get; set; }

        public long RecordedAt { get; set; }
    }
}
