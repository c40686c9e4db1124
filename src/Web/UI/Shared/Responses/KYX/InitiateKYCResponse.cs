/*
 * Newtonsoft.Json mapping of a KYC initiation reply: a status string and a response object that
 * holds only verificationLink.
 */
using Newtonsoft.Json;
namespace Zaldetor.Web.UI.Shared.Responses.KYX
{
    public class InitiateKYCResponse
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("response")]
        public KYCResponseDetails Response { get; set; }
    }
    public class KYCResponseDetails
    {
        [JsonProperty("verificationLink")]
        public string VerificationLink { get; set; }
    }
}
