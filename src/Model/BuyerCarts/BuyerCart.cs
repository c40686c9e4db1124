using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.BuyerCarts
{
    /// <summary>
    /// A buyer's cart for one project period and token type.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class BuyerCart
    {
        public string Id { get; set; }

        public string BuyerId { get; set; }

        public string ProjectPeriodId { get; set; }

        public string TokenType { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
