using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Projects;

namespace Zaldetor.Model.CreditClaims
{
    /// <summary>
    /// A credit claim for a project period, with its VCRU and FCRU parts.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class CreditClaim
    {
        public string Id { get; set; }

        public string ProjectPeriodId { get; set; }

        public Project Project { get; set; }

        public VcruClaim VcruClaim { get; set; }

        public FcruClaim FcruClaim { get; set; }

        public bool IsActive { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
