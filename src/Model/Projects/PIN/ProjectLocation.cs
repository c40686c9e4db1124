using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects.PIN
{
    /// <summary>
    /// The location section of a project interest note or design review plan.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectLocation
    {
        public string Country { get; set; }
    }
}
