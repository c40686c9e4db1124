/*
 * Reads and writes buyer carts in the BuyerCart container, where each cart is stored under its
 * BuyerId as partition key. Lookups run parameterized SQL and drain the feed iterator page by
 * page. SaveAsync chooses between create and replace depending on whether an Id is present, and
 * DeleteAsync turns any failure into false. The container is bound once in the constructor, so
 * every method works against the same database and container.
 */
using System.Text;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.BuyerCarts;
using Zaldetor.Model.Misc;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.BuyerCarts;

public class CosmosBuyerCartContainerService : ICosmosBuyerCartContainerService
{
    private readonly Container container;

    public CosmosBuyerCartContainerService(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "BuyerCart");
    }

    /// <summary>
    /// The partitionId argument is compared with BuyerCart.buyerId, the same value SaveAsync uses
    /// as partition key, so callers pass the buyer's id here.
    /// </summary>
    public async Task<BuyerCart> GetAsync(string projectPeriodId, string partitionId, string tokenType)
    {
        var queryText = new StringBuilder("SELECT * FROM BuyerCart WHERE BuyerCart.projectPeriodId = @projectPeriodId and BuyerCart.buyerId = @partitionId and BuyerCart.tokenType = @tokenType");

        FeedIterator<BuyerCart>? query = container.GetItemQueryIterator<BuyerCart>(
            new QueryDefinition(queryText.ToString()).WithParameter("@projectPeriodId", projectPeriodId).WithParameter("@partitionId", partitionId).WithParameter("@tokenType", tokenType));
        // If a page is read but holds no cart, FirstOrDefault sets result to null; this empty cart
        // is returned only when the iterator yields no page at all.
        var result = new BuyerCart();
        try
        {
            while (query.HasMoreResults)
            {
                FeedResponse<BuyerCart> response = await query.ReadNextAsync();
                // Only the first cart of the first page holding one is kept; if several carts
                // match, the others are dropped.
                result = response.FirstOrDefault();
                if (result != null)
                    break;
            }
        }
        catch (Exception)
        {
            throw;
        }

        return result;
    }
    
    /// <summary>
    /// Any error is rethrown to the caller.
    /// </summary>
    public async Task<List<BuyerCart>> GetCartsByBuyerAsync(string buyerId)
    {
        var queryText = new StringBuilder("SELECT * FROM BuyerCart WHERE BuyerCart.buyerId = @buyerId");

        FeedIterator<BuyerCart>? query = container.GetItemQueryIterator<BuyerCart>(
            new QueryDefinition(queryText.ToString()).WithParameter("@buyerId", buyerId));
        var result = new List<BuyerCart>();
        try
        {
            while (query.HasMoreResults)
            {
                FeedResponse<BuyerCart> response = await query.ReadNextAsync();
                result.AddRange(response.ToList());
            }
        }
        catch (Exception)
        {
            throw;
        }

        return result;
    }

    /// <summary>
    /// A null or empty Id marks a new cart, which gets a fresh Guid and CreatedAt. Otherwise only
    /// UpdatedAt is set and the stored item is replaced, which throws if it no longer exists.
    /// </summary>
    public async Task<BuyerCart> SaveAsync(BuyerCart buyerCart)
    {
        buyerCart.SetTrim();
        ItemResponse<BuyerCart> response;
        if (string.IsNullOrEmpty(buyerCart.Id))
        {
            buyerCart.Id = Guid.NewGuid().ToString();
            buyerCart.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
            response = await container.CreateItemAsync(buyerCart, new PartitionKey(buyerCart.BuyerId));
        }
        else
        {
            buyerCart.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
            response = await container.ReplaceItemAsync(buyerCart, buyerCart.Id, new PartitionKey(buyerCart.BuyerId)); 
        }
        // Returns the item as Cosmos stored it, not the object that was passed in.
        return response.Resource;
    }
    
    public async Task<bool> DeleteAsync(string id, string partitionId)
    {
        // Any exception, including a missing item, is printed to the console and reported as false
        // instead of being thrown.
        try
        {
            await container.DeleteItemAsync<BuyerCart>(id, new PartitionKey(partitionId));
            return true;
        }
        catch (Exception exception)
        {
            Console.WriteLine(exception);
            return false;
        }
    }
}
