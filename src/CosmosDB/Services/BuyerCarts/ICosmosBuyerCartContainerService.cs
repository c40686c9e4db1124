/*
 * Declares the asynchronous cart operations: lookup by three keys, listing by buyer, delete by id
 * and partition, and a save that returns the stored cart.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.BuyerCarts;
using System.Diagnostics.CodeAnalysis;

namespace Zaldetor.CosmosDB.Services.BuyerCarts
{
    public interface ICosmosBuyerCartContainerService
    {
        Task<BuyerCart> GetAsync(string projectPeriodId, string partitionId, string tokenType);
        Task<bool> DeleteAsync(string id, string partitionId);
        Task<List<BuyerCart>> GetCartsByBuyerAsync(string buyerId);
        Task<BuyerCart> SaveAsync(BuyerCart buyerCart);
    }
}
