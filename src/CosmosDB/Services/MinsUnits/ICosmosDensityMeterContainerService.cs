/*
 * Declares asynchronous density meter reads and writes paired with a minsUnitId, and a maintenance
 * history listed per unit, fetched by id and created from a record.
 */
using Zaldetor.Model.Densitys;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public interface ICosmosDensityMeterContainerService
    {
        Task<DensityMeter> GetDensityMeterAsync(string id, string minsUnitId);
        Task<DensityMeter> CreateDensityMeterAsync(DensityMeter densityMeter, string minsUnitId);
        Task<DensityMeter> EditDensityMeterAsync(DensityMeter densityMeter, string minsUnitId);
        Task<List<DensityMeterMaintenanceRecord>> GetDensityMeterMaintenanceHistoryAsync(string minsUnitId);
        Task<DensityMeterMaintenanceRecord> GetDensityMeterMaintenanceHistoryByIdAsync(string id);
        /// <summary>
        /// Returns the created maintenance record rather than a flag.
        /// </summary>
        Task<DensityMeterMaintenanceRecord> CreateDensityMeterAsyncMaintenanceHistoryAsync(DensityMeterMaintenanceRecord maintenanceRecord);
    }
}
