using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects.PIN
{
    /// <summary>
    /// One sustainable development goal chosen for a project.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class SdgChoice
    {
    }
}
