using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Applications.Interest
{
    /// <summary>
    /// The project owner section of a project owner interest application.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectOwnerSection
    {
        public string Name { get; set; }

        public string Email { get; set; }

        public long UpdatedAt { get; set; }
    }
}
