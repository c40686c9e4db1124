using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Applications.Interest
{
    /// <summary>
    /// A buyer's interest application and its review status.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class BuyerInterestApplication
    {
        /// <summary>
        /// Status values of an application; a new one starts as Pending.
        /// </summary>
        public static class Statuses
        {
            public const string Pending = "pending";
        }

        public string Id { get; set; }

        public string Type { get; set; } = "buyerInterestApplication";

        public string Buyer { get; set; }

        public string Status { get; set; }

        public bool IsActive { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
