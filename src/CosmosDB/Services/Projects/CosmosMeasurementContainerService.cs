/*
 * Stores and reads measurement documents in the Cosmos DB "Measurement" container, partitioned by
 * each measurement's ProjectPeriodId. Creating a measurement stamps its timestamps and flags
 * before the insert. Editing one first refreshes the owning project's UpdatedAt in the "Project"
 * container, then replaces the measurement. Queries start from a base SELECT, add the caller's
 * parameters, and read every page into one list.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Projects;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Projects;



public class CosmosMeasurementContainerService : ICosmosMeasurementContainerService
{
    private readonly Container container;

    public CosmosMeasurementContainerService(CosmosClient dbClient,
                                      string databaseName)
    {
        this.container = dbClient.GetContainer(databaseName, "Measurement");
    }

    public async Task<Measurement> CreateMeasurementAsync(Measurement measurement)
    {
        measurement.SetTrim();
        // The two timestamps come from separate clock reads, so they may differ slightly.
        measurement.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
        measurement.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        measurement.IsBlocked = false;
        measurement.IsActive = true;

        try
        {
            ItemResponse<Measurement> response = await this.container.CreateItemAsync(
                measurement, new PartitionKey(measurement.ProjectPeriodId));
            return response.Resource;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            // Only a NotFound from Cosmos yields null; other failures, such as a conflict on an
            // existing id, propagate to the caller.
            return null;
        }
    }

    public async Task<Measurement> EditMeasurementAsync(Measurement measurement)
    {

        measurement.SetTrim();
        ItemResponse<Project> responseProject;
        // A missing project throws here, before anything is written.
        responseProject = await this.container.Database.GetContainer("Project").ReadItemAsync<Project>(measurement.Project.Id, new PartitionKey(measurement.Project.PartitionId));
        var project = responseProject.Resource;
        project.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        // The project is replaced before the measurement, so if the measurement replace then
        // fails, the project's new UpdatedAt stays.
        await this.container.Database.GetContainer("Project").ReplaceItemAsync(project, project.Id, new PartitionKey(project.PartitionId));
        measurement.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        ItemResponse<Measurement> response = await this.container.ReplaceItemAsync(measurement,
            measurement.Id, new PartitionKey(measurement.ProjectPeriodId));
        return response.Resource;
    }



    public async Task<Measurement> GetMeasurementAsync(string measurementId, string projectPeriodId)
    {
        ItemResponse<Measurement> response = await this.container.ReadItemAsync<Measurement>(measurementId,
            new PartitionKey(projectPeriodId));
        // The response converts implicitly to its resource; a missing item throws rather than
        // returning null.
        return response;
    }

    public async Task<List<Measurement>> GetMeasurementsAsync(List<IQueryParameter> queryParameters)
    {
        string selectDocument = "SELECT * FROM Measurement as measurements ";
        StringBuilder selectQuery = new StringBuilder(selectDocument);
        var queryDefinition = DBServiceHelper.GetQueryDefinition(queryParameters, selectQuery);
        FeedIterator<Measurement> query = this.container.GetItemQueryIterator<Measurement>(queryDefinition);
        List<Measurement> results = new();
        // Each ReadNextAsync returns one page, and looping until HasMoreResults is false gathers
        // every match in memory.
        while (query.HasMoreResults)
        {
            FeedResponse<Measurement> response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }
        return results;
    }
}
