using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects.PIN
{
    /// <summary>
    /// The sustainable development goals section of a project.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectSdg
    {
        public string Status { get; set; }

        public List<SdgChoice> Sdgs { get; set; }
    }
}
