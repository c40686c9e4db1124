/*
 * Declares asynchronous order reads, by buyer, by project period or all at once, plus a
 * single-item fetch and writes.
 */
using Zaldetor.Model.BuyerOrders;

namespace Zaldetor.CosmosDB.Services.BuyerOrders
{
    public interface ICosmosBuyerOrderContainerService
    {
        Task<List<BuyerOrder>> GetOrdersByBuyerAsync(string buyerId);
        Task<List<BuyerOrder>> GetOrdersByProjectPeriodAsync(string projectPeriodId);
        Task<List<BuyerOrder>> GetAllOrdersAsync();
        Task<BuyerOrder> GetItemAsync(string id, string buyerId);
        /// <summary>
        /// Create, update and delete report success as a bool rather than returning the stored
        /// order.
        /// </summary>
        Task<bool> CreateAsync(BuyerOrder order);
        Task<bool> UpdateAsync(BuyerOrder order);
        Task<bool> DeleteAsync(string id, string partitionId);
    }
}
