using Zaldetor.Web.UI.Shared.Responses.Base;
using System.Collections.Generic;
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class MinsUnitsApiResponseDto, Response Dto for MinsUnits.
/// </summary>
public class MinsUnitsApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or Sets List of MinsUnits.
    /// </summary>
    public List<MinsUnit> MinsUnits { get; set; }
}
