/*
 * Declares asynchronous formula storage: a full listing, per-unit get, create and edit, and
 * maintenance records listed by element and unit.
 */
using Zaldetor.Model.Formulas;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public interface ICosmosFormulaContainerService
    {
        Task<List<Formula>> GetAllFormulasAsync();
        Task<Formula> GetFormulaAsync(string id, string minsUnitId);
        Task<Formula> CreateFormulaAsync(Formula formula, string minsUnitId);
        Task<Formula> EditFormulaAsync(Formula formula, string minsUnitId);

        /// <summary>
        /// History needs the element value and the unit, while fetch by id and create need neither.
        /// </summary>
        Task<List<FormulaMaintenanceRecord>> GetFormulaMaintenanceHistoryAsync(string element, string minsUnitId);
        Task<FormulaMaintenanceRecord> GetFormulaMaintenanceHistoryByIdAsync(string id);
        Task<FormulaMaintenanceRecord> CreateFormulaMaintenanceHistoryAsync(FormulaMaintenanceRecord maintenanceRecord);
    }
}
