using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.AreaCalculations;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class AreaCalculationMaintenancesApiResponseDto, Response Dto for AreaCalculationMaintenances.
/// </summary>
public class AreaCalculationMaintenancesApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or Sets List of AreaCalculationMaintenances.
    /// </summary>
    public List<AreaCalculationMaintenanceRecord> AreaCalculationMaintenances { get; set; }
}
