/*
 * Request to save a Formula for a required MinsUnitId, with a FormulaMaintenance record that may
 * be left unset.
 */
using Zaldetor.Model.Formulas;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveFormulaApiRequestDto
    {
        public required Formula Formula { get; set; }
        public required string MinsUnitId { get; set; }
        public FormulaMaintenanceRecord FormulaMaintenance { get; set; }
    }
}
