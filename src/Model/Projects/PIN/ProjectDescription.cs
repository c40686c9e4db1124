using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects.PIN
{
    /// <summary>
    /// The description section of a project interest note or design review plan.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectDescription
    {
        public string Description { get; set; }

        public List<GhgChoice> Ghg { get; set; }
    }
}
