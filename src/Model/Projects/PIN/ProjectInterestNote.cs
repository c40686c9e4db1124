/*
 * Stores a project interest note with its owner, status, a manager section and the location,
 * description, SDG and area sections, plus creation and update times, all serialised in camelCase.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects.PIN
{
    /// <summary>
    /// A project interest note, partitioned by project id.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectInterestNote
    {
        public string Id { get; set; }

        public string ProjectId { get; set; }

        public string ProjectOwnerId { get; set; }

        public string PartitionId { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// The manager section is the one part that neither the public view nor the design review
        /// plan carries.
        /// </summary>
        public ProjectManagerSection ProjectManager { get; set; }

        public ProjectLocation ProjectLocation { get; set; }

        public ProjectDescription ProjectDescription { get; set; }

        public ProjectSdg ProjectSdg { get; set; }

        public ProjectArea ProjectArea { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
