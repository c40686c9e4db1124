/*
 * Request to save a CalibrationCertificate for a required MinsUnitId, with a maintenance record
 * that initializers may leave unset.
 */
using Zaldetor.Model.MinsUnit.CalibrationCertificates;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveCalibrationApiRequestDto
    {
        public required CalibrationCertificate Calibration { get; set; }
        public required string MinsUnitId { get; set; }
        public CalibrationCertificateMaintenanceRecord CalibrationMaintenance { get; set; }
    }
}
