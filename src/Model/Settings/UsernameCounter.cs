using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Settings
{
    /// <summary>
    /// How many usernames were handed out for one hash; the id is the hash.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class UsernameCounter
    {
        public string Id { get; set; }

        public string Hash { get; set; }

        public int Counter { get; set; }
    }
}
