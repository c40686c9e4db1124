/*
 * Request to save a NeutronDetector for a required MinsUnitId, with a maintenance record that
 * initializers may leave unset.
 */
using Zaldetor.Model.MinsUnit.Neutrons;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveNeutronDetectorApiRequestDto
    {
        public required NeutronDetector NeutronDetector { get; set; }
        public required string MinsUnitId { get; set; }
        public NeutronDetectorMaintenanceRecord NeutronDetectorMaintenance { get; set; }
    }
}
