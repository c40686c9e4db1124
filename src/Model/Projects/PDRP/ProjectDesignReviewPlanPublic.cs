/*
 * Exposes the shareable part of a design review plan: the linked ids, claim id and PDF registry, a
 * country, a description string, the SDG section and a list of Ghg strings. It has no id, status
 * or timestamps.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP
{
    /// <summary>
    /// The public view of a project design review plan.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectDesignReviewPlanPublic
    {
        public string ProjectId { get; set; }

        public string ProjectOwnerId { get; set; }

        public string ProjectPeriodId { get; set; }

        public string ClaimId { get; set; }

        public string PdrpPdfRegistry { get; set; }

        /// <summary>
        /// Country and Description are flat strings here, while the full plan keeps location and
        /// description as sections.
        /// </summary>
        public string Country { get; set; }

        public string Description { get; set; }

        public ProjectSdg ProjectSdg { get; set; }

        public List<string> Ghg { get; set; }
    }
}
