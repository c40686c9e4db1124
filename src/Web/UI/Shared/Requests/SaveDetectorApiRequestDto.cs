/*
 * Request to save a GammaDetector for a required MinsUnitId, with a detector maintenance record
 * that may be left unset.
 */
using Zaldetor.Model.MinsUnit.Detectors;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveDetectorApiRequestDto
    {
        public required GammaDetector Detector { get; set; }
        public required string MinsUnitId { get; set; }
        public DetectorMaintenanceRecord DetectorMaintenance { get; set; }
    }
}
