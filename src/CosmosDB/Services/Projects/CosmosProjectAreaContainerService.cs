/*
 * Creates, lists and deletes project area parts in the "Project" container, with every call scoped
 * to a partition id the caller supplies. Creation sets the partition id, timestamps and an active
 * flag before inserting the item. Listing filters by partition, document type and project id and
 * reads every page. Deletion reports its outcome as a boolean and does not throw.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Projects;
using Microsoft.Azure.Cosmos;
using System.Net;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public class CosmosProjectAreaContainerService : ICosmosProjectAreaContainerService
    {
        private readonly Container container;
        public CosmosProjectAreaContainerService(CosmosClient dbClient, string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "Project");
        }

        public async Task<string?> CreateProjectAreaAsync(ProjectAreaPart projectAreaPart, string partitionId)
        {
            projectAreaPart.SetTrim();
            projectAreaPart.PartitionId = partitionId;
            // Created and Updated each call UtcNow separately, so unlike the onboarding service
            // they are not copied from one value.
            projectAreaPart.Created = DateTime.UtcNow.ToUnixTimestamp();
            projectAreaPart.Updated = DateTime.UtcNow.ToUnixTimestamp();
            projectAreaPart.IsActive = true;

            try
            {
                // The partition key comes from the same argument just written to PartitionId, so
                // the item and the key agree; only the stored item's id is returned.
                return (await container.CreateItemAsync(projectAreaPart, new PartitionKey(partitionId))).Resource.Id;
            }
            catch (CosmosException ex)
            {
                // A not-found response becomes a null id, and every other Cosmos error is
                // rethrown.
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return default;
                }

                throw;
            }
        }

        public async Task<List<ProjectAreaPart>> GetProjectAreasForProjectAsync(string projectId, string partitionId)
        {
            // The type filter keeps only documents marked "projectAreaPart" among whatever else
            // shares this container, and all values are bound as parameters.
            var query = container.GetItemQueryIterator<ProjectAreaPart>(
            new QueryDefinition(
                "SELECT * FROM Project WHERE Project.partitionId = @partitionId AND Project.type = @type AND Project.projectId = @projectId")
                .WithParameter("@type", "projectAreaPart")
                .WithParameter("@partitionId", partitionId)
                .WithParameter("@projectId", projectId));

            List<ProjectAreaPart> results = new List<ProjectAreaPart>();
            // Pages are drained in full, so no match yields an empty list rather than null.
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                results.AddRange(response.ToList());
            }

            return results;
        }

        public async Task<bool> DeleteProjectAreaAsync(string id, string partitionId)
        {
            try
            {
                // True only for a 204 NoContent reply; any exception, a missing item included, is
                // printed and turned into false.
                return (await container.DeleteItemAsync<ProjectAreaPart>(id, new PartitionKey(partitionId))).StatusCode == HttpStatusCode.NoContent;
            }
            catch(Exception ex) 
            {
                Console.WriteLine(ex);  
                return false;
            }
        }
    }
}
