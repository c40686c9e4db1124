/*
 * Declares asynchronous GPS reads and writes paired with a minsUnitId, plus a maintenance history
 * listed per unit, fetched by id and created from a record.
 */
using Zaldetor.Model.MinsUnit.GPSs;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public interface ICosmosGPSContainerService
    {
        Task<GPS> GetGPSAsync(string id, string minsUnitId);
        Task<GPS> CreateGPSAsync(GPS gps, string minsUnitId);
        Task<GPS> EditGPSAsync(GPS gps, string minsUnitId);
        Task<List<GPSMaintenanceRecord>> GetGPSMaintenanceHistoryAsync(string minsUnitId);
        Task<GPSMaintenanceRecord> GetGPSMaintenanceHistoryByIdAsync(string id);
        Task<GPSMaintenanceRecord> CreateGPSMaintenanceHistoryAsync(GPSMaintenanceRecord maintenanceRecord);
    }
}
