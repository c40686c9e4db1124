using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Models.KYX
{
    /// <summary>
    /// A know-your-everything record, stored under its own id as the partition key.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class KnowYourEverything
    {
        public string Id { get; set; }
    }
}
