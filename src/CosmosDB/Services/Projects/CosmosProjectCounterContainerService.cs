/*
 * Keeps the project counter document in the "ProjectCounter" container. GetProjectCounterAsync
 * reads it with an unfiltered query over the whole container, and SetProjectCounterAsync writes it
 * back with an upsert keyed by the counter's own Id. A caller reads the counter, changes it, and
 * passes it back to be stored.
 */
using Zaldetor.Model.Projects;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Projects
{
    /// <summary>
    /// Each instance holds one container handle, taken at construction.
    /// </summary>
    public class CosmosProjectCounterContainerService : ICosmosProjectCounterContainerService
    {
        private readonly Container? container = null;

        public CosmosProjectCounterContainerService(CosmosClient dbClient, string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "ProjectCounter");
        }

        /// <summary>
        /// Reads the whole container and keeps the first item of the first page holding one, so it
        /// assumes a single counter document; with none stored the result can be null.
        /// </summary>
        public async Task<ProjectCounter?> GetProjectCounterAsync()
        {
            // The result starts as a blank counter, which is returned unchanged if the query
            // yields no page.
            var projectCounter = new ProjectCounter();
            try
            {
                // With no filter or partition key, the query spans the whole container.
                var queryBuilder = new StringBuilder("SELECT * FROM ProjectCounter");

                var queryDefinition = new QueryDefinition(queryBuilder.ToString());

                var query = container.GetItemQueryIterator<ProjectCounter>(queryDefinition);

                while (query.HasMoreResults)
                {
                    projectCounter = (await query.ReadNextAsync()).FirstOrDefault();
                    if (projectCounter != null)
                    {
                        break;
                    }
                }

                return projectCounter;
            }
            catch (CosmosException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }

        public async Task<ProjectCounter?> SetProjectCounterAsync(ProjectCounter projectCounter)
        {
            try
            {
                // Upsert creates the document when it is absent and replaces it otherwise, so the
                // first call can seed the counter. The counter's Id also serves as its partition
                // key value.
                return (await container.UpsertItemAsync<ProjectCounter>(projectCounter, new PartitionKey(projectCounter.Id))).Resource;
            }
            catch (CosmosException ex)
            {
                // Handle any exceptions
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    // NotFound, for example from a missing container, is returned as null; other
                    // errors propagate.
                    return null;
                }
                throw;
            }
        }
    }
}
