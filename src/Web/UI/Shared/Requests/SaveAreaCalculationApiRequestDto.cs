/*
 * Request to save an AreaCalculation for a required MinsUnitId, with an accompanying maintenance
 * record that initializers may omit.
 */
using Zaldetor.Model.AreaCalculations;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveAreaCalculationApiRequestDto
    {
        public required AreaCalculation AreaCalculation { get; set; }
        public required string MinsUnitId { get; set; }
        public AreaCalculationMaintenanceRecord AreaCalculationMaintenance { get; set; }
    }
}
