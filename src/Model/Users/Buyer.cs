using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Users
{
    /// <summary>
    /// A user who buys credits, with the company they buy for.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Buyer : User
    {
        public string CompanyName { get; set; }

        public string Description { get; set; }

        public BuyerAddress Address { get; set; }
    }
}
