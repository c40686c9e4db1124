using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.ProjectPeriods.Emissions;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.ProjectPeriods
{
    /// <summary>
    /// A reporting period of a project, partitioned by project id.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectPeriod
    {
        public string Id { get; set; }

        public string ProjectId { get; set; }

        public string Status { get; set; }

        public Project Project { get; set; }

        public ProjectSdg ProjectSdg { get; set; }

        public List<ProjectPeriodPdrp> Pdrps { get; set; }

        public BaselineResults BaselineResults { get; set; }

        public long StartDate { get; set; }

        public long EndDate { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }

        /// <summary>
        /// The chosen goals of the period's goals section, or an empty list when there are none.
        /// </summary>
        public List<SdgChoice> GetSdgs()
        {
            return ProjectSdg?.Sdgs ?? new List<SdgChoice>();
        }
    }
}
