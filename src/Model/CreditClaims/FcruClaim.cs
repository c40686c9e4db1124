using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Users;

namespace Zaldetor.Model.CreditClaims
{
    /// <summary>
    /// The FCRU part of a credit claim, with its status, validator and PDRP id.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class FcruClaim
    {
        public string Status { get; set; }

        public UserShort Validator { get; set; }

        public string PdrpId { get; set; }
    }
}
