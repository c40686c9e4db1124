using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects
{
    /// <summary>
    /// A part of a project's area, stored in the project container under the type "projectAreaPart".
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectAreaPart
    {
        public string Id { get; set; }

        public string PartitionId { get; set; }

        public string ProjectId { get; set; }

        public string Type { get; set; } = "projectAreaPart";

        public bool IsActive { get; set; }

        public long Created { get; set; }

        public long Updated { get; set; }
    }
}
