using Zaldetor.Model.Formulas;
using Zaldetor.Model.MinsUnit.CalibrationCertificates;
using Zaldetor.Model.MinsUnit.Detectors;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.AreaCalculations;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class CalibrationHistoriesApiResponseDto.
/// </summary>
public class CalibrationHistoriesApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the MinsUnits.
    /// </summary>
    public List<MinsUnitMaintenanceRecord> MinsUnits { get; set; }

    /// <summary>
    /// Gets or sets the Detectors.
    /// </summary>
    public List<DetectorMaintenanceRecord> Detectors { get; set; }

    /// <summary>
    /// Gets or sets the Area calculation.
    /// </summary>
    public List<AreaCalculationMaintenanceRecord> Areas { get; set; }

    /// <summary>
    /// Gets or sets the Formulas.
    /// </summary>
    public List<FormulaMaintenanceRecord> Formulas { get; set; }

    /// <summary>
    /// Gets or sets the GPSRecords.
    /// </summary>
    public List<Zaldetor.Model.MinsUnit.GPSs.GPSMaintenanceRecord> GPSRecords { get; set; }

    /// <summary>
    /// Gets or sets the Neutrons.
    /// </summary>
    public List<Zaldetor.Model.MinsUnit.Neutrons.NeutronDetectorMaintenanceRecord> Neutrons { get; set; }
}
