/*
 * Reads and writes two kinds of documents in the "Settings" container, using each document's id as
 * its partition key value too. Point reads turn NotFound into null and rethrow other Cosmos
 * errors. The username counter is saved back with its count advanced by one.
 */
using Zaldetor.Model.Settings;
using Microsoft.Azure.Cosmos;
using System.Net;

namespace Zaldetor.CosmosDB.Services.Users;

public class CosmosSettingsContainerService : ICosmosSettingsContainerService
{
    private readonly Container container;

    public CosmosSettingsContainerService(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "Settings");
    }

    public async Task<UsernameCounter> GetUsernameCounter(string hash)
    {
        try
        {
            var response = await container.ReadItemAsync<UsernameCounter>(hash, new PartitionKey(hash));
            return response.Resource;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
        catch (CosmosException)
        {
            throw;
        }
    }

    public async Task<DataQualityManagement> GetDataQualityManagementAsync(string id)
    {
        try
        {
            var response = await container.ReadItemAsync<DataQualityManagement>(id, new PartitionKey(id));
            return response.Resource;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
        catch (CosmosException)
        {
            throw;
        }
    }

    public async Task<UsernameCounter> SetUsernameCounter(UsernameCounter usernameCounter)
    {
        try
        {
            // Id is set to Hash so that GetUsernameCounter can find the saved document again,
            // since it reads with the hash as both id and partition key.
            usernameCounter.Id = usernameCounter.Hash;
            // The count is advanced here, so a counter read at 3 is stored and returned as 4.
            // Callers must not add one themselves.
            usernameCounter.Counter++;

            var response = await container.UpsertItemAsync(usernameCounter, new PartitionKey(usernameCounter.Hash));
            return response.Resource;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
        catch (CosmosException)
        {
            throw;
        }
    }
}
