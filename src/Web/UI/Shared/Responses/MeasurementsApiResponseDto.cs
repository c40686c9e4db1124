using System.Collections.Generic;
using Zaldetor.Model.Measurements;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class MeasurementsApiResponseDto.
/// </summary>
public class MeasurementsApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the Measurements.
    /// </summary>
    public List<Measurement> Measurements { get; set; }
}
