using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class MinsUnitMaintenancesApiResponseDto, Response Dto for MinsUnitMaintenances.
/// </summary>
public class MinsUnitMaintenancesApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or Sets List of MinsUnitMaintenances.
    /// </summary>
    public List<MinsUnitMaintenanceRecord> MinsUnitMaintenances { get; set; }
}
