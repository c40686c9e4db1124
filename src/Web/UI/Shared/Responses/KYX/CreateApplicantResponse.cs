/*
 * Newtonsoft.Json mapping of a create-applicant reply: a top-level status plus a response object
 * whose camelCase JSON fields map onto ApplicantDetails properties, for example nameFirst to
 * FirstName and nameLast to LastName.
 */
using Newtonsoft.Json;
namespace Zaldetor.Web.UI.Shared.Responses.KYX
{
    public class CreateApplicantResponse
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("response")]
        public ApplicantDetails Response { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, so Newtonsoft binds it by its own property name; it
        /// starts as an empty string until set.
        /// </summary>
        public string VerificationLink { get; set; } = "";
    }
    public class ApplicantDetails
    {
        [JsonProperty("applicantId")]
        public string ApplicantId { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("nameFirst")]
        public string FirstName { get; set; }

        [JsonProperty("nameLast")]
        public string LastName { get; set; }

        [JsonProperty("flowName")]
        public string FlowName { get; set; }

        [JsonProperty("applicantStatus")]
        public string ApplicantStatus { get; set; }
    }
}
