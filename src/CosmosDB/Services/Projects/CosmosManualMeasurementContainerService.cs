/*
 * Reads, lists, upserts and replaces manual measurement documents in the "ManualMeasurement"
 * container. The container is partitioned by the operator's id, so point reads and writes need
 * that id. Listing hands SQL assembly and parameter binding to DBServiceHelper.GetQueryDefinition
 * and drains every result page.
 */
using System.Text;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Measurements.ManualMeasurements;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.Projects;

public class CosmosManualMeasurementContainerService : ICosmosManualMeasurementContainerService
{
    private readonly Container container;
    public CosmosManualMeasurementContainerService(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "ManualMeasurement");
    }
    /// <summary>
    /// Point read by id within the operator's partition. The ItemResponse converts implicitly to
    /// the document.
    /// </summary>
    public async Task<ManualMeasurement?> GetManualMeasurementAsync(string manualMeasurementId, string operatorId)
    => (await container.ReadItemAsync<ManualMeasurement>(
        id: manualMeasurementId,
        partitionKey: new PartitionKey(operatorId))
    );
    public async Task<List<ManualMeasurement>> GetManualMeasurementsAsync(List<IQueryParameter> queryParameters)
    {
        var queryString = new StringBuilder("SELECT * FROM ManualMeasurement as manualMeasurements ");
        // The helper receives the caller's filters and the builder holding the base SELECT, and
        // returns the definition that is run.
        var queryDefinition = DBServiceHelper.GetQueryDefinition(queryParameters, queryString);
        var query = container.GetItemQueryIterator<ManualMeasurement>(queryDefinition);
        var results = new List<ManualMeasurement>();
        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }
        return results;
    }
    public async Task<ManualMeasurement?> CreateManualMeasurementAsync(ManualMeasurement manualMeasurement)
    {
        try
        {
            // The upsert writes whether or not a document with this id exists in the operator's
            // partition, replacing it if one does. No timestamps are set here.
            manualMeasurement.SetTrim();
            return (
            await container.UpsertItemAsync(
                manualMeasurement,
                new PartitionKey(manualMeasurement.Operator.Id)
                )
            ).Resource;
        }
        catch { throw; }
    }
    public async Task<ManualMeasurement?> UpdateManualMeasurementAsync(ManualMeasurement manualMeasurement)
    {
        manualMeasurement.SetTrim();
        // Only UpdatedAt is refreshed. The replace fails when no document with this id exists in
        // the partition.
        manualMeasurement.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        return (
            await container.ReplaceItemAsync(
                manualMeasurement,
                manualMeasurement.Id,
                new PartitionKey(manualMeasurement.Operator.Id))
            ).Resource;
    }
}
