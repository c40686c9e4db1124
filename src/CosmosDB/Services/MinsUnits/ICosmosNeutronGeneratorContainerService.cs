/*
 * Declares asynchronous neutron generator get, create and edit, each with a minsUnitId, and a
 * maintenance history that is listed by unit, read by id and created from a record.
 */
using Zaldetor.Model.MinsUnit.Neutrons;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public interface ICosmosNeutronGeneratorContainerService
    {
        Task<NeutronGenerator> GetNeutronGeneratorAsync(string id, string minsUnitId);
        Task<NeutronGenerator> CreateNeutronGeneratorAsync(NeutronGenerator neutronGenerator, string minsUnitId);
        Task<NeutronGenerator> EditNeutronGeneratorAsync(NeutronGenerator neutronGenerator, string minsUnitId);
        /// <summary>
        /// Among the history methods, only this listing read needs the unit id.
        /// </summary>
        Task<List<NeutronGeneratorMaintenanceRecord>> GetNeutronGeneratorMaintenanceHistoryAsync(string minsUnitId);
        Task<NeutronGeneratorMaintenanceRecord> GetNeutronGeneratorMaintenanceHistoryByIdAsync(string id);
        Task<NeutronGeneratorMaintenanceRecord> CreateNeutronGeneratorMaintenanceHistoryAsync(NeutronGeneratorMaintenanceRecord maintenanceRecord);
    }
}
