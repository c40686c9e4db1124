/*
 * Declares asynchronous gamma detector storage: a listing across all units, per-unit get, create
 * and edit, and a maintenance history per detector and unit.
 */
using Zaldetor.Model.MinsUnit.Detectors;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public interface ICosmosDetectorContainerService
    {

        Task<List<GammaDetector>> GetAllDetectorsAsync();
        Task<GammaDetector> GetDetectorAsync(string id, string minsUnitId);
        Task<GammaDetector> CreateDetectorAsync(GammaDetector gammaDetector, string minsUnitId);
        Task<GammaDetector> EditDetectorAsync(GammaDetector gammaDetector, string minsUnitId);
        /// <summary>
        /// Unlike the other instrument histories, this read needs the detector id too, not only the
        /// unit.
        /// </summary>
        Task<List<DetectorMaintenanceRecord>> GetDetectorMaintenanceHistoryAsync(string detectorId, string minsUnitId);
        Task<DetectorMaintenanceRecord> GetDetectorMaintenanceHistoryByIdAsync(string id);
        Task<DetectorMaintenanceRecord> CreateDetectorAsyncMaintenanceHistoryAsync(DetectorMaintenanceRecord maintenanceRecord);
    }
}
