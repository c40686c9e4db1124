/*
 * Declares asynchronous element records, their shifting configuration list, activation toggling
 * and creation of maintenance records.
 */
using Zaldetor.Model.Elements;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public interface ICosmosElementContainerService
    {
        /// <summary>
        /// The second key defaults to the literal "element", so a call with only an id uses that
        /// value.
        /// </summary>
        Task<Element> GetElementAsync(string id, string partitionKey = "element");
        Task<List<Element>> GetAllElementsAsync();
        Task<List<ShiftingConfiguration>> GetShiftingConfigurationAsync();
        Task<Element> CreateElementAsync(Element element);
        Task<Element> EditElementAsync(Element element);
        Task<Element> ActivateElementAsync(string id, bool activate);
        Task<ElementMaintenanceRecord> CreateElementAsyncMaintenanceHistoryAsync(ElementMaintenanceRecord maintenanceRecord);
    }
}
