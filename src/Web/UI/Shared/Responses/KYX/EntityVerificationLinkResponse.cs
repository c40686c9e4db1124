/*
 * Newtonsoft.Json mapping of a reply with a top-level status field and a response object that
 * carries a single verificationLink string.
 */
using Newtonsoft.Json;
namespace Zaldetor.Web.UI.Shared.Responses.KYX
{
    public class EntityVerificationLinkResponse
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("response")]
        public VerificationLinkDetails Response { get; set; }
    }

    public class VerificationLinkDetails
    {
        [JsonProperty("verificationLink")]
        public string VerificationLink { get; set; }
    }
}
