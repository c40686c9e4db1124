using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects
{
    /// <summary>
    /// A project manager's access to a project, partitioned by project id.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectPMAccess
    {
        public string Id { get; set; }

        public string ProjectId { get; set; }

        public string PmId { get; set; }

        public string PmRole { get; set; }

        public string Title { get; set; }

        public string ReadableId { get; set; }

        public string PoName { get; set; }

        public string Country { get; set; }
    }
}
