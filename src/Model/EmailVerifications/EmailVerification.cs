using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.EmailVerifications
{
    /// <summary>
    /// An email verification code record with its creation and expiry times.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class EmailVerification
    {
        public string Id { get; set; }

        public string PartitionId { get; set; }

        public long CreatedAt { get; set; }

        public long ExpiredAt { get; set; }
    }
}
