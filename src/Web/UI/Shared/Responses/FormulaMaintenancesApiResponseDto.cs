using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Formulas;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class FormulaMaintenancesApiResponseDto, Response Dto for FormulaMaintenances.
/// </summary>
public class FormulaMaintenancesApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or Sets List of FormulaMaintenances.
    /// </summary>
    public List<FormulaMaintenanceRecord> FormulaMaintenances { get; set; }
}
