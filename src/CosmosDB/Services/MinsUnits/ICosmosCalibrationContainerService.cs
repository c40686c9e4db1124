/*
 * Declares asynchronous calibration certificate reads and writes, each taking the certificate and
 * a minsUnitId, plus a per-unit maintenance history.
 */
using Zaldetor.Model.MinsUnit.CalibrationCertificates;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public interface ICosmosCalibrationContainerService
    {
        Task<CalibrationCertificate> GetCalibrationAsync(string id, string minsUnitId);
        Task<CalibrationCertificate> CreateCalibrationAsync(CalibrationCertificate calibrationCertificate, string minsUnitId);
        Task<CalibrationCertificate> EditCalibrationAsync(CalibrationCertificate calibrationCertificate, string minsUnitId);
        Task<List<CalibrationCertificateMaintenanceRecord>> GetCalibrationMaintenanceHistoryAsync(string minsUnitId);
        /// <summary>
        /// History records are fetched by id alone and created from the record object, without a
        /// separate unit argument.
        /// </summary>
        Task<CalibrationCertificateMaintenanceRecord> GetCalibrationMaintenanceHistoryByIdAsync(string id);
        Task<CalibrationCertificateMaintenanceRecord> CreateCalibrationMaintenanceHistoryAsync(CalibrationCertificateMaintenanceRecord maintenanceRecord);
    }
}
