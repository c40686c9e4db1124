/*
 * Exposes a reduced interest note: the project and owner ids, a country string, a description
 * string, the SDG section and Ghg strings. It has no status, manager section or timestamps.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects.PIN
{
    /// <summary>
    /// The public view of a project interest note.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectInterestNotePublic
    {
        public string ProjectId { get; set; }

        public string ProjectOwnerId { get; set; }

        public string Country { get; set; }

        public string Description { get; set; }

        public ProjectSdg ProjectSdg { get; set; }

        public List<string> Ghg { get; set; }
    }
}
