using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Misc
{
    /// <summary>
    /// One page of results with the count of all rows that match the filters.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Paginate<T>
    {
        public List<T> Data { get; set; } = new();

        public int TotalCount { get; set; }
    }
}
