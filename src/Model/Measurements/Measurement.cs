using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Projects;

namespace Zaldetor.Model.Measurements
{
    /// <summary>
    /// A field measurement of a project period, with its status and active and blocked flags.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Measurement
    {
        public string Id { get; set; }

        public string PartitionId { get; set; }

        public string ProjectPeriodId { get; set; }

        public Project Project { get; set; }

        public string ContractorOfficeId { get; set; }

        public string FieldName { get; set; }

        public string Status { get; set; }

        public bool IsActive { get; set; }

        public bool IsBlocked { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
