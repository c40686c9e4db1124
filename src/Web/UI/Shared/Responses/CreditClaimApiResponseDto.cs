using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class CreditClaimApiResponseDto.
/// </summary>
public class CreditClaimApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the CreditClaim.
    /// </summary>
    public required CreditClaim CreditClaim { get; set; }

    /// <summary>
    /// Gets or sets the Assigned.
    /// </summary>
    public decimal Assigned { get; set; }
}
