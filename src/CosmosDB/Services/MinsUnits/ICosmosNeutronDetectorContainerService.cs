/*
 * Declares asynchronous neutron detector reads and writes that pair the detector with a
 * minsUnitId, plus a maintenance history listed per unit.
 */
using Zaldetor.Model.MinsUnit.Neutrons;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public interface ICosmosNeutronDetectorContainerService
    {
        Task<NeutronDetector> GetNeutronDetectorAsync(string id, string minsUnitId);
        Task<NeutronDetector> CreateNeutronDetectorAsync(NeutronDetector neutronDetector, string minsUnitId);
        Task<NeutronDetector> EditNeutronDetectorAsync(NeutronDetector neutronDetector, string minsUnitId);
        Task<List<NeutronDetectorMaintenanceRecord>> GetNeutronDetectorMaintenanceHistoryAsync(string minsUnitId);
        /// <summary>
        /// The history record read and create take no minsUnitId, only the record id or the record
        /// itself.
        /// </summary>
        Task<NeutronDetectorMaintenanceRecord> GetNeutronDetectorMaintenanceHistoryByIdAsync(string id);
        Task<NeutronDetectorMaintenanceRecord> CreateNeutronDetectorMaintenanceHistoryAsync(NeutronDetectorMaintenanceRecord maintenanceRecord);
    }
}
