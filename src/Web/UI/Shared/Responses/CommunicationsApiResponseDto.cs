using System.Collections.Generic;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class CommunicationsApiResponseDto.
    /// </summary>
    public class CommunicationsApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Communications.
        /// </summary>
        public List<AuditorCommunication> Communications { get; set; }

        /// <summary>
        /// Gets or sets the TotalCount.
        /// </summary>
        public int TotalCount { get; set; }
    }
}
