using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.CalibrationCertificates;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class CalibrationMaintenancesApiResponseDto, Response Dto for CalibrationMaintenances.
/// </summary>
public class CalibrationMaintenancesApiResponseDto: ApiResponseDto
{
    /// <summary>
    /// Gets or Sets List of CalibrationMaintenances.
    /// </summary>
    public List<CalibrationCertificateMaintenanceRecord> CalibrationMaintenances { get; set; }
}
