/*
 * Carries the listing fields of a project period together with a Claim amount, all serialised in
 * camelCase. Unlike ProjectPeriodShort, it has no CreatedAt or UpdatedAt.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.ProjectPeriods
{
    /// <summary>
    /// The short public form of a project period, with its claimed amount.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectPeriodPublicShort
    {
        public string Id { get; set; }

        public string ProjectId { get; set; }

        public string ReadableId { get; set; }

        public string Title { get; set; }

        public string PartitionId { get; set; }

        public string Country { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// A list of SdgChoice entries, not the ProjectSdg section type that the project documents
        /// use.
        /// </summary>
        public List<SdgChoice> ProjectSdg { get; set; }

        /// <summary>
        /// Pdrps is the only reference declared nullable here, so it may be absent.
        /// </summary>
        public string? Pdrps { get; set; }

        public long StartDate { get; set; }

        public long EndDate { get; set; }

        public double Claim { get; set; }
    }
}
