/*
 * Manages contractor offices in the ContractorOffice container, where each office's Id is also its
 * partition key. Listing joins IQueryParameter fragments with AND, binds every filter's values and
 * reads all pages. The paginated variant adds ordering with OFFSET and LIMIT and reruns the same
 * filters as a COUNT query to get the total. Single reads map not-found to null, and activation
 * reuses that read before replacing the item.
 */
using System.Text;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.ContractorOffices;
using Zaldetor.Model.Misc;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.ContractorOffices;

public class CosmosContractorOfficeContainerService : ICosmosContractorOfficeContainerService
{
    private readonly Container container;

    public CosmosContractorOfficeContainerService(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "ContractorOffice");
    }

    /// <summary>
    /// Because the id doubles as partition key, this is a point read; only NotFound becomes null,
    /// and other Cosmos errors are rethrown.
    /// </summary>
    public async Task<ContractorOffice?> GetContractorOfficeAsync(string id)
    {
        try
        {
            ItemResponse<ContractorOffice> response = await container.ReadItemAsync<ContractorOffice>(
                id,
                new PartitionKey(id)
            );
            ContractorOffice contractorOffice = response.Resource;
            return contractorOffice;
        }
        catch (CosmosException ex)
        {
            if (ex.StatusCode is System.Net.HttpStatusCode.NotFound)
                return null;

            throw;
        }
    }

    public async Task<List<ContractorOffice>> GetContractorOfficesAsync(List<IQueryParameter> queryParameters)
    {
        var queryString = new StringBuilder("SELECT * FROM ContractorOffice as user");
        // An empty list adds no WHERE, so every office is returned; filters A and B produce WHERE
        // A AND B.
        if (queryParameters.Count > 0)
        {
            queryString.Append(" WHERE ").Append(queryParameters[0].GetQuery());
            for (var i = 1; i < queryParameters.Count; i++) queryString.Append(" AND ").Append(queryParameters[i].GetQuery());
        }

        // Fragments hold only parameter names, so each filter's values must be bound here for the
        // query to run.
        var queryDefinition = new QueryDefinition(queryString.ToString());
        foreach (IQueryParameter item in queryParameters)
        foreach (KeyValuePair<string, object> parameter in item.GetParameters())
            queryDefinition.WithParameter(parameter.Key, parameter.Value);
        FeedIterator<ContractorOffice> query = container.GetItemQueryIterator<ContractorOffice>(queryDefinition);
        var results = new List<ContractorOffice>();
        while (query.HasMoreResults)
        {
            FeedResponse<ContractorOffice> response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results;
    }

    public async Task<Paginate<ContractorOffice>> GetContractorOfficesPaginateAsync(List<IQueryParameter> queryParameters, int? page, int? pageSize)
    {
        var queryString = new StringBuilder("SELECT * FROM ContractorOffice as user");
        if (queryParameters.Count > 0)
        {
            queryString.Append(" WHERE ").Append(queryParameters[0].GetQuery());
            for (var i = 1; i < queryParameters.Count; i++) queryString.Append(" AND ").Append(queryParameters[i].GetQuery());
        }

        // Paging applies only when both page and pageSize are given. Page is zero based, so page 2
        // with pageSize 10 gives OFFSET 20 LIMIT 10, which is items 21 to 30. Without paging, all
        // matches are returned with no ORDER BY.
        if (page != null && pageSize != null)
        {
            var offset = page.Value * pageSize.Value;
            queryString.Append(
                $" ORDER BY user.updatedAt DESC OFFSET {offset} LIMIT {pageSize.Value}");
        }

        var queryDefinition = new QueryDefinition(queryString.ToString());

        foreach (IQueryParameter item in queryParameters)
        foreach (KeyValuePair<string, object> parameter in item.GetParameters())
            queryDefinition.WithParameter(parameter.Key, parameter.Value);

        FeedIterator<ContractorOffice> query = container.GetItemQueryIterator<ContractorOffice>(queryDefinition);
        var results = new List<ContractorOffice>();
        while (query.HasMoreResults)
        {
            FeedResponse<ContractorOffice> response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        // TotalCount stays 0 unless paging was requested.
        var paginateContractorOffices = new Paginate<ContractorOffice>
        {
            Data = results,
            TotalCount = 0
        };
        if (page != null && pageSize != null)
        {
            var offset = page.Value * pageSize.Value;
            // The count keeps the same WHERE clause. The select is swapped for COUNT(1) and the
            // exact suffix appended above is removed, so the total covers all matches rather than
            // one page.
            queryString.Replace("SELECT * FROM ContractorOffice as user", "SELECT VALUE COUNT(1) FROM ContractorOffice as user");
            queryString.Replace($" ORDER BY user.updatedAt DESC OFFSET {offset} LIMIT {pageSize.Value}", string.Empty);
            // A new QueryDefinition starts with no parameters, so the filter values are bound
            // again.
            queryDefinition = new QueryDefinition(queryString.ToString());
            foreach (IQueryParameter item in queryParameters)
            foreach (KeyValuePair<string, object> parameter in item.GetParameters())
                queryDefinition.WithParameter(parameter.Key, parameter.Value);
            paginateContractorOffices.TotalCount = await GetContractorOfficeCountAsync(queryDefinition);
        }

        return paginateContractorOffices;
    }

    /// <summary>
    /// No Id is generated here, so the caller must set Id, which is also the partition key.
    /// Timestamps are not stamped here either.
    /// </summary>
    public async Task<ContractorOffice> CreateContractorOfficeAsync(ContractorOffice contractorOffice)
    {
        contractorOffice.SetTrim();
        ItemResponse<ContractorOffice> response = await container.CreateItemAsync(
            item: contractorOffice,
            partitionKey: new PartitionKey(contractorOffice.Id)
        );
        ContractorOffice newContractorOffice = response.Resource;
        return newContractorOffice;
    }

    /// <summary>
    /// Replaces the whole item in its own partition without touching UpdatedAt; Cosmos throws if
    /// the office is missing.
    /// </summary>
    public async Task<ContractorOffice> EditContractorOfficeAsync(ContractorOffice contractorOffice)
    {
        contractorOffice.SetTrim();
        ItemResponse<ContractorOffice> response =
            await container.ReplaceItemAsync(contractorOffice, contractorOffice.Id,
                new PartitionKey(contractorOffice.Id));
        ContractorOffice editContractorOffice = response.Resource;
        return editContractorOffice;
    }

    /// <summary>
    /// If no office has this id, an empty ContractorOffice is returned and nothing is written.
    /// Otherwise IsActive and UpdatedAt are set and the item is replaced.
    /// </summary>
    public async Task<ContractorOffice> ActivateContractorOfficeAsync(string id, bool activate)
    {
        ContractorOffice? contractorOffice = await GetContractorOfficeAsync(id);
        if (contractorOffice == null) return new ContractorOffice();
        contractorOffice.IsActive = activate;
        contractorOffice.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();

        ItemResponse<ContractorOffice> response = await container.ReplaceItemAsync(
            contractorOffice,
            id,
            new PartitionKey(id)
        );
        ContractorOffice updatedContractorOffice = response.Resource;
        return updatedContractorOffice;
    }

    /// <summary>
    /// Reads the scalar from a SELECT VALUE COUNT query. Each page's first value overwrites the
    /// result, and an empty page gives 0.
    /// </summary>
    private async Task<int> GetContractorOfficeCountAsync(QueryDefinition queryDefinition)
    {
        FeedIterator<int> query = container.GetItemQueryIterator<int>(queryDefinition);
        var result = 0;
        while (query.HasMoreResults)
        {
            FeedResponse<int> response = await query.ReadNextAsync();
            result = response.Resource.FirstOrDefault();
        }

        return result;
    }
}
