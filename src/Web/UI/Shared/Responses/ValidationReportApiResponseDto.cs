using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class ValidationReportApiResponseDto.
/// </summary>
public class ValidationReportApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the Content.
    /// </summary>
    public byte[] Content { get; set; }
    /// <summary>
    /// Gets or sets the CreditClaim.
    /// </summary>
    public CreditClaim CreditClaim { get; set; }
}
