/*
 * Newtonsoft.Json mapping of a create-entity reply: a top-level status and a response object
 * carrying applicantId, companyName, registrationNumber, country, flowName and applicantStatus.
 */
using Newtonsoft.Json;
namespace Zaldetor.Web.UI.Shared.Responses.KYX
{
    public class CreateEntityResponse
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("response")]
        public EntityResponseDetails Response { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, so Newtonsoft binds it by its own property name; it
        /// starts as an empty string until set.
        /// </summary>
        public string VerificationLink { get; set; } = "";
    }
    public class EntityResponseDetails
    {
        [JsonProperty("applicantId")]
        public string ApplicantId { get; set; }

        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        [JsonProperty("registrationNumber")]
        public string RegistrationNumber { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("flowName")]
        public string FlowName { get; set; }

        [JsonProperty("applicantStatus")]
        public string ApplicantStatus { get; set; }
    }
}
