/*
 * Stores a design review plan tied to a project, one of its periods and the owner. It holds a
 * status, a claim id and a PDF registry string, the four sections it shares with the interest note
 * (location, description, SDGs, area) and the timestamps.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP
{
    /// <summary>
    /// A project design review plan, partitioned by project period id.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectDesignReviewPlan
    {
        public string Id { get; set; }

        public string ProjectId { get; set; }

        /// <summary>
        /// There is no separate PartitionId property, so a point read of a plan needs this period
        /// id along with Id.
        /// </summary>
        public string ProjectPeriodId { get; set; }

        public string ProjectOwnerId { get; set; }

        public string Status { get; set; }

        public string ClaimId { get; set; }

        public string PdrpPdfRegistry { get; set; }

        public ProjectLocation ProjectLocation { get; set; }

        public ProjectDescription ProjectDescription { get; set; }

        public ProjectSdg ProjectSdg { get; set; }

        public ProjectArea ProjectArea { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
