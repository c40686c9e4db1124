using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.Detectors;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class DetectorsApiResponseDto, Response Dto for Detectors.
/// </summary>
public class DetectorsApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or Sets List of Detectors.
    /// </summary>
    public List<GammaDetector> Detectors { get; set; }
}
