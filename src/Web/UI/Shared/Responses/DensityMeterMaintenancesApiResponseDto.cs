using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Densitys;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class DensityMeterMaintenancesApiResponseDto, Response Dto for DensityMeterMaintenances.
/// </summary>
public class DensityMeterMaintenancesApiResponseDto: ApiResponseDto
{
    /// <summary>
    /// Gets or Sets List of DensityMeterMaintenances.
    /// </summary>
    public List<DensityMeterMaintenanceRecord> DensityMeterMaintenances { get; set; }
}
