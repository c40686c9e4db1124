/*
 * Holds the listing fields of a project period: ids, readable id, title, partition, country,
 * status, chosen SDGs, an optional Pdrps and the start and end values, plus creation and update
 * times. Newtonsoft serialises them in camelCase.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.ProjectPeriods
{
    /// <summary>
    /// The short form of a project period used in period listings.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectPeriodShort
    {
        public string Id { get; set; }

        public string ProjectId { get; set; }

        public string ReadableId { get; set; }

        public string Title { get; set; }

        public string PartitionId { get; set; }

        public string Country { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// ProjectSdg here is a list of SdgChoice, not the ProjectSdg section type used by the
        /// project documents.
        /// </summary>
        public List<SdgChoice> ProjectSdg { get; set; }

        public string? Pdrps { get; set; }

        public long StartDate { get; set; }

        public long EndDate { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
