using System.Net;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Elements;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.MinsUnits;

public class CosmosElementContainerService : ICosmosElementContainerService
{
    private readonly Container container;

    public CosmosElementContainerService(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "Element");
    }

    /// <summary>
    ///     This will get an Element by id. If none was found, it will return null.
    /// </summary>
    /// <param name="id">A string value of the in database id of the desired Element.</param>
    /// <param name="partitionKey">Name of Partition key</param>
    public async Task<Element?> GetElementAsync(string id, string partitionKey = "element")
    {
        try
        {
            ItemResponse<Element>? response = await container.ReadItemAsync<Element>(id, new PartitionKey(partitionKey));
            return response;
        }
        catch (CosmosException e)
        {
            if (e.StatusCode == HttpStatusCode.NotFound)
            {
                // nothing to return
                return null;
            }

            throw;
        }
    }

    public async Task<List<Element>> GetAllElementsAsync()
    {
        // Documents without a displayName are shifting configurations rather than elements; the
        // two queries split the container on this field.
        var query = container.GetItemQueryIterator<Element>(new QueryDefinition("SELECT * FROM Element WHERE Element.displayName != null"));
        var results = new List<Element>();
        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results;
    }

    public async Task<List<ShiftingConfiguration>> GetShiftingConfigurationAsync()
    {
        var query = container.GetItemQueryIterator<ShiftingConfiguration>(new QueryDefinition("SELECT * FROM Element WHERE Element.displayName = null"));
        var results = new List<ShiftingConfiguration>();
        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results;
    }

    /// <summary>
    ///     This will add a new Element to our CosmosDB Instance and return it with the Id filled in.
    /// </summary>
    /// <param name="element">The element object with all of the field details.</param>
    public async Task<Element> CreateElementAsync(Element element)
    {
        element.SetTrim();
        // The partition key is element.Type, so Type must be set before this call, and it must be
        // "element" for GetElementAsync and ActivateElementAsync to find the item later.
        var response = await container.CreateItemAsync(element, new PartitionKey(element.Type));
        return response.Resource;
    }


    /// <summary>
    /// Edits an Element in the database
    /// </summary>
    /// <param name="element">the modified element</param>
    /// <returns>
    /// A Task containing the element
    /// </returns>
    public async Task<Element?> EditElementAsync(Element element)
    {
        element.SetTrim();
        element.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        // The replace uses the current Type as the key; changing Type on an existing element makes
        // the replace miss the stored item.
        var response = await container.ReplaceItemAsync(element, element.Id, new PartitionKey(element.Type));
        return response.Resource;
    }

    /// <summary>
    ///     Activate or Deactivate Element
    /// </summary>
    /// <param name="id">Id of the Element to activate or deactivate</param>
    public async Task<Element> ActivateElementAsync(string id, bool activate)
    {
        Element? element = await GetElementAsync(id);
        if (element == null)
        {
            // A missing element returns an empty Element instead of null, so callers cannot tell
            // that by a null check.
            return new Element();
        }

        element.IsActive = activate;
        element.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        // The partition is fixed to "element", matching the default used by GetElementAsync.
        var response = await container.ReplaceItemAsync(element, id, new PartitionKey("element"));
        return response.Resource;
    }

    /// <summary>
    /// Element Maintenance
    /// </summary>
    public async Task<ElementMaintenanceRecord?> CreateElementAsyncMaintenanceHistoryAsync(ElementMaintenanceRecord maintenanceRecord)
    {
        try
        {
            maintenanceRecord.SetTrim();
            maintenanceRecord.Created = DateTime.UtcNow.ToUnixTimestamp();
            // Maintenance records get their own "maintenanceRecord" partition, which is separate
            // from the elements.
            maintenanceRecord.Type = "maintenanceRecord";
            ItemResponse<ElementMaintenanceRecord>? response = await container.CreateItemAsync(maintenanceRecord, new PartitionKey(maintenanceRecord.Type));
            return response.Resource;
        }
        catch (CosmosException e)
        {
            if (e.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }

            throw;
        }
    }
}
