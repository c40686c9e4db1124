using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.CreditClaims.Communication
{
    /// <summary>
    /// One message of an auditor communication.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Message
    {
        public string Id { get; set; }
    }
}
