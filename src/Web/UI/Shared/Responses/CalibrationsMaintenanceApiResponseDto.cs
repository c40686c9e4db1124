using Zaldetor.Model.MinsUnit.CalibrationCertificates;
using Zaldetor.Web.UI.Shared.Responses.Base;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class CalibrationsMaintenanceApiResponseDto.
/// </summary>
public class CalibrationsMaintenanceApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the Calibrations.
    /// </summary>
    public List<CalibrationCertificateMaintenanceRecord> Calibrations { get; set; }

}
