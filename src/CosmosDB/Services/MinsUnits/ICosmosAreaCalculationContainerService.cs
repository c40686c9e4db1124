/*
 * Declares asynchronous area calculation storage keyed by a minsUnitId, plus a maintenance record
 * trail that is read and created separately.
 */
using Zaldetor.Model.AreaCalculations;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public interface ICosmosAreaCalculationContainerService
    {
        Task<List<AreaCalculation>> GetAllAreaCalculationsAsync();
        Task<AreaCalculation> GetAreaCalculationAsync(string id, string minsUnitId);
        Task<AreaCalculation> CreateAreaCalculationAsync(AreaCalculation areaCalculation, string minsUnitId);
        Task<AreaCalculation> EditAreaCalculationAsync(AreaCalculation areaCalculation, string minsUnitId);
        /// <summary>
        /// History is filtered by element as well as unit, while the by-id read and the create take
        /// no unit.
        /// </summary>
        Task<List<AreaCalculationMaintenanceRecord>> GetAreaCalculationMaintenanceHistoryAsync(string element, string minsUnitId);
        Task<AreaCalculationMaintenanceRecord> GetAreaCalculationMaintenanceHistoryByIdAsync(string id);
        Task<AreaCalculationMaintenanceRecord> CreateAreaCalculationMaintenanceHistoryAsync(AreaCalculationMaintenanceRecord maintenanceRecord);
    }
}
