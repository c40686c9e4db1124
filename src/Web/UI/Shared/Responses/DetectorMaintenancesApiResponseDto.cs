using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.Detectors;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class DetectorMaintenancesApiResponseDto, Response Dto for DetectorMaintenances.
/// </summary>
public class DetectorMaintenancesApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or Sets List of DetectorMaintenances.
    /// </summary>
    public List<DetectorMaintenanceRecord> DetectorMaintenances { get; set; }
}
