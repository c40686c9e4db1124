using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class CommunicationApiResponseDto.
    /// </summary>
    public class CommunicationApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Communication.
        /// </summary>
        public AuditorCommunication Communication { get; set; }

        /// <summary>
        /// Gets or sets the CreditClaimId.
        /// </summary>
        public string CreditClaimId { get; set; }

        /// <summary>
        /// Gets or sets the ProjectName.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets the Validator.
        /// </summary>
        public UserShort Validator { get; set; }

        /// <summary>
        /// Gets or sets the Verifier.
        /// </summary>
        public UserShort Verifier { get; set; }
    }
}
