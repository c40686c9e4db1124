/*
 * Records a buyer's order by linking a buyer id to a project period id, with creation and update
 * times as long values. Newtonsoft writes every property under its camelCase name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.BuyerOrders
{
    /// <summary>
    /// A buyer's order for one project period.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class BuyerOrder
    {
        public string Id { get; set; }

        public string BuyerId { get; set; }

        public string ProjectPeriodId { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
