using Zaldetor.Model.Measurements;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class MeasurementApiResponseDto.
/// </summary>
public class MeasurementApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the Measurement.
    /// </summary>
    public Measurement Measurement { get; set; }
}
