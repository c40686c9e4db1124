/*
 * Manages ProjectPMAccess documents, which link a pmId to a projectId with a pmRole, in the
 * "ProjectPMAccess" container, where ProjectId is the partition key. Two list methods query by
 * pmId or by projectId and add the caller's IQueryParameter filters. Two single lookups find one
 * record, either by pm and project or as the project's manager. The remaining methods create,
 * point-read and delete records by id and partition key. Error handling differs: the list methods
 * turn any exception into an empty list, delete turns it into false, and the other methods let it
 * propagate.
 */
using Zaldetor.Model.Projects;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;
using Zaldetor.CosmosDB.Query;
using System;
using Zaldetor.CosmosDB.Extensions;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public class CosmosProjectPMAccessContainerService : ICosmosProjectPMAccessContainerService
    {
        private readonly Container? container = null;

        public CosmosProjectPMAccessContainerService(CosmosClient dbClient, string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "ProjectPMAccess");
        }

        /// <summary>
        /// A null or empty pmId returns an empty list without querying. Any exception is written to
        /// the console and also yields an empty list, so a caller cannot tell a failure from having
        /// no matches.
        /// </summary>
        public async Task<List<ProjectPMAccess>?> GetAllProjectPMAccessByPMIdAsync(string pmId, List<IQueryParameter> queryParameters)
        {
            List<ProjectPMAccess> results = new List<ProjectPMAccess>();
            if (String.IsNullOrEmpty(pmId))
            {
                return results;
            }
            var queryBuilder = new StringBuilder("SELECT * FROM ProjectPMAccess as projects WHERE projects.pmId = @pmId");
            try
            {
                // Parameters with empty query text add no clause, but their values are still bound
                // in the loop below.
                foreach (var queryParameter in queryParameters.Where(p => !string.IsNullOrEmpty(p.GetQuery())))
                {
                    queryBuilder.Append(" AND ").Append(queryParameter.GetQuery());
                }
                var queryDefinition = new QueryDefinition(queryBuilder.ToString())
                                        .WithParameter("@pmId", pmId);
                foreach (var queryParameter in queryParameters)
                {
                    foreach (var parameter in queryParameter.GetParameters())
                    {
                        queryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }

                // Without a partition key, this pmId query fans out across all projectId
                // partitions.
                var query = container.GetItemQueryIterator<ProjectPMAccess>(queryDefinition);
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();
                    results.AddRange(response.ToList());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return new List<ProjectPMAccess>();
            }
            return results;
        }

        /// <summary>
        /// Same flow as the pmId list, but the query is on projectId and stays within that single
        /// partition.
        /// </summary>
        public async Task<List<ProjectPMAccess>?> GetAllProjectPMAccessByProjectIdAsync(string projectId, List<IQueryParameter> queryParameters)
        {
            List<ProjectPMAccess> results = new List<ProjectPMAccess>();
            if (String.IsNullOrEmpty(projectId))
            {
                return results;
            }
            var queryBuilder = new StringBuilder("SELECT * FROM ProjectPMAccess as projects WHERE projects.projectId = @projectId");
            try
            {
                // As in the pmId list, empty clauses are skipped while their parameters are still
                // bound.
                foreach (var queryParameter in queryParameters.Where(p => !string.IsNullOrEmpty(p.GetQuery())))
                {
                    queryBuilder.Append(" AND ").Append(queryParameter.GetQuery());
                }
                var queryDefinition = new QueryDefinition(queryBuilder.ToString())
                                        .WithParameter("@projectId", projectId);
                foreach (var queryParameter in queryParameters)
                {
                    foreach (var parameter in queryParameter.GetParameters())
                    {
                        queryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }
                var query = container.GetItemQueryIterator<ProjectPMAccess>(queryDefinition);
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();
                    results.AddRange(response.ToList());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return new List<ProjectPMAccess>();
            }
            return results;
        }

        /// <summary>
        /// A point read with no catch, so a missing item throws a CosmosException with NotFound
        /// status; partitionId must be the record's projectId.
        /// </summary>
        public async Task<ProjectPMAccess> GetProjectPMAccessAsync(string id, string partitionId)
        {
            return (await container.ReadItemAsync<ProjectPMAccess>(id, new PartitionKey(partitionId))).Resource;
        }

        /// <summary>
        /// Empty pmId returns a blank record rather than null; otherwise the first match of the
        /// first page holding one wins and no exception is caught here.
        /// </summary>
        public async Task<ProjectPMAccess?> GetProjectPMAccessByPMIdAsync(string pmId, string projectId)
        {
            var result = new ProjectPMAccess();
            if (String.IsNullOrEmpty(pmId))
            {
                return result;
            }
            // Both values are bound, so a record must match the pm and the project at once.
            var queryBuilder = new StringBuilder("SELECT * FROM ProjectPMAccess as projects WHERE projects.pmId = @pmId AND projects.projectId = @projectId");

            var queryDefinition = new QueryDefinition(queryBuilder.ToString())
                    .WithParameter("@pmId", pmId)
                    .WithParameter("@projectId", projectId);

            var query = container.GetItemQueryIterator<ProjectPMAccess>(queryDefinition);
            
            while (query.HasMoreResults)
            {
                result = (await query.ReadNextAsync()).FirstOrDefault();
                if (result != null)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the record with pmRole "manager" for the project; pages are read until one holds a
        /// match, and the result is null when none does.
        /// </summary>
        public async Task<ProjectPMAccess?> GetProjectPMAccessForManagerAsync(string projectId)
        {
            // The result starts as a blank record, which is returned only if the iterator yields
            // no page; otherwise it ends as the first match or null.
            var result = new ProjectPMAccess();
            try
            {
                var queryBuilder = new StringBuilder("SELECT * FROM ProjectPMAccess as pm WHERE pm.projectId = @projectId AND pm.pmRole = @pmRole");
                
                var queryDefinition = new QueryDefinition(queryBuilder.ToString())
                            .WithParameter("@projectId", projectId)
                            .WithParameter("@pmRole", "manager");

                var query = container.GetItemQueryIterator<ProjectPMAccess>(queryDefinition);

                while (query.HasMoreResults)
                {
                    result = (await query.ReadNextAsync()).FirstOrDefault();
                    if (result != null)
                    {
                        break;
                    }
                }

                return result;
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

        public async Task<ProjectPMAccess> CreateProjectPMAccessAreaAsync(ProjectPMAccess projectPMAccess)
        {
            projectPMAccess.SetTrim();
            try
            {
                projectPMAccess.SetTrim();
                // ProjectId is the partition key, so GetProjectPMAccessAsync and
                // DeleteProjectPMAccessAsync must be given the same value as partitionId. A
                // duplicate id in that partition fails with a conflict, which is rethrown.
                return (await container.CreateItemAsync(projectPMAccess, new PartitionKey(projectPMAccess.ProjectId))).Resource;
            }
            catch
            {

                throw;
            }
        }

        public async Task<bool> DeleteProjectPMAccessAsync(string id, string partitionId)
        {
            try
            {
                // A successful delete returns 204 NoContent, so true means the item was removed.
                return (await container.DeleteItemAsync<ProjectPMAccess>(id, new PartitionKey(partitionId))).StatusCode == HttpStatusCode.NoContent;
            }
            catch (Exception ex)
            {
                // Any failure, including NotFound for an absent item, is written to the console
                // and reported as false.
                Console.WriteLine(ex);
                return false;
            }
        }
    }
}
