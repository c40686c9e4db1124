using System.Collections.Generic;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class CreditClaimsApiResponseDto.
/// </summary>
public class CreditClaimsApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the CreditClaims.
    /// </summary>
    public List<CreditClaim> CreditClaims { get; set; }

    /// <summary>
    /// Gets or sets the TotalCount.
    /// </summary>
    public int TotalCount { get; set; }
}
