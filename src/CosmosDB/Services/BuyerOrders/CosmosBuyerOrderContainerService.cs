/*
 * Stores buyer orders in the BuyerOrder container, where BuyerId serves as partition key. Each
 * list query drains every page of a parameterized SQL query into one list. GetItemAsync does a
 * point read that maps not-found to null, and create, update and delete each write a single item.
 * Create and update return true or throw, whereas DeleteAsync logs any error and returns false.
 */
using System.Text;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.BuyerOrders;
using Zaldetor.Model.Misc;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.BuyerOrders;

public class CosmosBuyerOrderContainerService : ICosmosBuyerOrderContainerService
{
    private readonly Container container;

    public CosmosBuyerOrderContainerService(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "BuyerOrder");
    }


    /// <summary>
    /// Newest first by createdAt. Any error is rethrown to the caller.
    /// </summary>
    public async Task<List<BuyerOrder>> GetOrdersByBuyerAsync(string buyerId)
    {
        var queryText = new StringBuilder("SELECT * FROM BuyerOrder WHERE BuyerOrder.buyerId = @buyerId ORDER BY BuyerOrder.createdAt DESC");

        FeedIterator<BuyerOrder>? query = container.GetItemQueryIterator<BuyerOrder>(
            new QueryDefinition(queryText.ToString()).WithParameter("@buyerId", buyerId));
        var result = new List<BuyerOrder>();
        try
        {
            // Each ReadNextAsync returns one page, and looping until HasMoreResults is false
            // collects every match, so large result sets are held fully in memory.
            while (query.HasMoreResults)
            {
                FeedResponse<BuyerOrder> response = await query.ReadNextAsync();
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
    /// Filters on a field that is not the partition key, so this query reads across all partitions.
    /// Errors are rethrown the same way.
    /// </summary>
    public async Task<List<BuyerOrder>> GetOrdersByProjectPeriodAsync(string projectPeriodId)
    {
        var queryText = new StringBuilder("SELECT * FROM BuyerOrder WHERE BuyerOrder.projectPeriodId = @projectPeriodId");

        FeedIterator<BuyerOrder>? query = container.GetItemQueryIterator<BuyerOrder>(
            new QueryDefinition(queryText.ToString()).WithParameter("@projectPeriodId", projectPeriodId));
        var result = new List<BuyerOrder>();
        try
        {
            while (query.HasMoreResults)
            {
                FeedResponse<BuyerOrder> response = await query.ReadNextAsync();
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
    /// Returns every order, newest first, with errors rethrown the same way.
    /// </summary>
    public async Task<List<BuyerOrder>> GetAllOrdersAsync()
    {
        // There is no WHERE clause, so this reads every order in the container before returning.
        var queryText = new StringBuilder("SELECT * FROM BuyerOrder ORDER BY BuyerOrder.createdAt DESC");

        FeedIterator<BuyerOrder>? query = container.GetItemQueryIterator<BuyerOrder>(
            new QueryDefinition(queryText.ToString()));
        var result = new List<BuyerOrder>();
        try
        {
            while (query.HasMoreResults)
            {
                FeedResponse<BuyerOrder> response = await query.ReadNextAsync();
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
    /// A point read by id within the buyer's partition. A wrong buyerId also yields NotFound and
    /// therefore null, while other Cosmos errors propagate.
    /// </summary>
    public async Task<BuyerOrder?> GetItemAsync(string id, string buyerId)
    {
        try
        {
            ItemResponse<BuyerOrder> response = await container.ReadItemAsync<BuyerOrder>(id,
                new PartitionKey(buyerId));
            return response.Resource;
        }
        catch (CosmosException ex)
        {
            if (ex.StatusCode is System.Net.HttpStatusCode.NotFound) return null;
            throw;
        }
    }

    /// <summary>
    /// Always assigns a new Guid, overwriting any Id already set, and stamps CreatedAt. The result
    /// is true or an exception, never false.
    /// </summary>
    public async Task<bool> CreateAsync(BuyerOrder order)
    {
        order.SetTrim();
        order.Id = Guid.NewGuid().ToString();
        order.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
        await container.CreateItemAsync(order, new PartitionKey(order.BuyerId));
        return true;
    }

    /// <summary>
    /// Needs the Id and BuyerId of an existing order, because the item is replaced in that
    /// partition. UpdatedAt is refreshed, and CreatedAt is kept as given.
    /// </summary>
    public async Task<bool> UpdateAsync(BuyerOrder order)
    {
        order.SetTrim();
        order.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        await container.ReplaceItemAsync(order, order.Id, new PartitionKey(order.BuyerId));
        return true;
    }

    /// <summary>
    /// partitionId must be the order's BuyerId. Any failure, including a missing item, is printed
    /// and returned as false.
    /// </summary>
    public async Task<bool> DeleteAsync(string id, string partitionId)
    {
        try
        {
            await container.DeleteItemAsync<BuyerOrder>(id, new PartitionKey(partitionId));
            return true;
        }
        catch (Exception exception)
        {
            Console.WriteLine(exception);
            return false;
        }
    }
}
