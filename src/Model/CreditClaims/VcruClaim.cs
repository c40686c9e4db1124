using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Users;

namespace Zaldetor.Model.CreditClaims
{
    /// <summary>
    /// The VCRU part of a credit claim, with its status and verifier.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VcruClaim
    {
        public string Status { get; set; }

        public UserShort Verifier { get; set; }
    }
}
