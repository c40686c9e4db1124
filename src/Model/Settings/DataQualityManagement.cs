using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Settings
{
    /// <summary>
    /// The data quality management setting.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class DataQualityManagement
    {
        public string Id { get; set; }
    }
}
