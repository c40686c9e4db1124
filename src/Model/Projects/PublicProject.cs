/*
 * Gives the outward view of a project with only its id, readable id, title, address and SDG
 * section. It leaves out the owner, reviewers, statuses, flags, partition and timestamps.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects
{
    /// <summary>
    /// The public view of a project document.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class PublicProject
    {
        public string Id { get; set; }

        public string ReadableId { get; set; }

        public string Title { get; set; }

        public ProjectAddress Address { get; set; }

        public ProjectSdg ProjectSdg { get; set; }
    }
}
