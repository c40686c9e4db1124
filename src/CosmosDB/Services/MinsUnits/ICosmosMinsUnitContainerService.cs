/*
 * Declares asynchronous unit storage: listing all units, create, edit and fetch by id, plus a
 * maintenance history read per unit, read by record id, and created from a record.
 */
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public interface ICosmosMinsUnitContainerService
    {
        Task<List<MinsUnit>> GetAllMinsUnitsAsync();
        Task<MinsUnit> CreateMinsUnitAsync(MinsUnit minsUnit);
        Task<MinsUnit> EditMinsUnitAsync(MinsUnit minsUnit);

        /// <summary>
        /// Unlike the instrument services, a unit is fetched by its id alone.
        /// </summary>
        Task<MinsUnit> GetMinsUnitAsync(string id);

        /// <summary>
        /// Returns every maintenance record for the unit.
        /// </summary>
        Task<List<MinsUnitMaintenanceRecord>> GetMinsUnitMaintenanceHistoryAsync(string minsUnitId);
        Task<MinsUnitMaintenanceRecord> GetMinsUnitMaintenanceHistoryByIdAsync(string id);
        Task<MinsUnitMaintenanceRecord> CreateMinsUnitAsyncMaintenanceHistoryAsync(MinsUnitMaintenanceRecord maintenanceRecord);
    }
}
