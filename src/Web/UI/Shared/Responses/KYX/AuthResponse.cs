/*
 * Newtonsoft.Json shapes for an authentication reply: a status string and a nested response object
 * holding token, user_id and expires.
 */
using Newtonsoft.Json;
namespace Zaldetor.Web.UI.Shared.Responses.KYX
{
    public class AuthResponse
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("response")]
        public AuthResponseDetails Response { get; set; }
    }
    public class AuthResponseDetails
    {
        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("user_id")]
        public string UserId { get; set; }

        /// <summary>
        /// Read as a 64-bit integer; its unit is not fixed by this type.
        /// </summary>
        [JsonProperty("expires")]
        public long Expires { get; set; }
    }
}
