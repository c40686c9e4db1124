using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Applications.Interest
{
    /// <summary>
    /// The project address section of a project owner interest application.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectAddressSection
    {
        public string Country { get; set; }

        public long UpdatedAt { get; set; }
    }
}
