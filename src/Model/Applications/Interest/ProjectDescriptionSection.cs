using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Applications.Interest
{
    /// <summary>
    /// The project description section of a project owner interest application.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectDescriptionSection
    {
        public string Title { get; set; }

        public long UpdatedAt { get; set; }
    }
}
