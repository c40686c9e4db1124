using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.Misc;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Wraps a paginated set of credit claims.
    /// </summary>
    public class CreditClaimPaginateApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the CreditClaims.
        /// </summary>
        public Paginate<CreditClaim> CreditClaims { get; set; }
    }

}
