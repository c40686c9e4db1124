/*
 * Reads and writes project period documents in the Cosmos DB container "ProjectPeriod", through
 * one container handle that every method shares. Writes and point reads use the period's ProjectId
 * as partition key, while the lookups by id, project id or owner id run parameterized queries
 * across the container. The two list methods build a SQL string from caller-supplied query
 * parameters, read one OFFSET/LIMIT page and map it to short DTOs. They then rewrite the same
 * builder into a COUNT query, which GetProjectPeriodsCountAsync runs to fill the total.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Misc;
using Zaldetor.Model.ProjectPeriods;
using Zaldetor.Model.ProjectPeriods.Emissions;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Projects
{
    /// <summary>
    /// Holds no state besides the container handle, so one instance can serve many calls.
    /// </summary>
    public class CosmosProjectPeriodContainerService : ICosmosProjectPeriodContainerService
    {
        /// <summary>
        /// Bound once in the constructor; every query, read and write below goes through this
        /// handle.
        /// </summary>
        private readonly Container container;


        public CosmosProjectPeriodContainerService(CosmosClient dbClient, String databaseName)
        {
            // GetContainer only builds a reference and makes no network call, so a wrong database
            // or container name first fails on the first operation.
            this.container = dbClient.GetContainer(databaseName, "ProjectPeriod");

        }

        /// <summary>
        /// Get all project periods 
        /// </summary>
        /// <returns></returns>
        public async Task<List<ProjectPeriod>> GetAllAsync()
        {
            // Has no filter and no paging, so it reads every period in every partition.
            QueryDefinition queryDefinition = new QueryDefinition(
                        new StringBuilder()
                            .Append("SELECT * FROM ProjectPeriod")
                            .ToString());

            FeedIterator<ProjectPeriod> query = container.GetItemQueryIterator<ProjectPeriod>(
                queryDefinition
                );

            List<ProjectPeriod> results = new();
            // Reads each page the iterator returns until none are left, so the whole container
            // ends up in memory at once.
            while (query.HasMoreResults)
            {
                FeedResponse<ProjectPeriod> response = await query.ReadNextAsync();

                results.AddRange(response.ToList());
            }

            return results;
        }

        /// <summary>
        /// Get a specific project period
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<ProjectPeriod> GetAsync(string id, string partitionId)
        {
            // A point read needs both the id and the partition key; partitionId must be the stored
            // ProjectId, or the SDK throws a NotFound CosmosException, which this method does not
            // catch.
            ItemResponse<ProjectPeriod> response = await container.ReadItemAsync<ProjectPeriod>(id, new PartitionKey(partitionId));
            return response;
        }





        /// <summary>
        /// Creates a new ProjectPeriod
        /// </summary>
        /// <param name="projectPeriod"></param>
        /// <returns>Returns the project period</returns>
        public async Task<ProjectPeriod> CreateProjectPeriodAsync(ProjectPeriod projectPeriod)
        {
            try
            {
                // SetTrim runs on the caller's object before the write, so whatever it changes is
                // both stored and visible to the caller.
                projectPeriod.SetTrim();
                // The item is placed in the partition named by ProjectId; creating an id that
                // already exists in that partition throws a Conflict CosmosException, which the
                // catch below rethrows unchanged.
                ItemResponse<ProjectPeriod> response = await container.CreateItemAsync(projectPeriod, new PartitionKey(projectPeriod.ProjectId));
                return response;
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Delete a <see cref="ProjectPeriod"/> from the container.
        /// </summary>
        /// <param name="id"></param>
        /// <returns> True if the <see cref="ProjectPeriod"/> is deleted, otherwise false and logs the error in the console</returns>
        public async Task<bool> DeleteProjectPeriodAsync(string id, string projectId)
        {
            try
            {
                ItemResponse<ProjectPeriod> response = await container.DeleteItemAsync<ProjectPeriod>(id, new PartitionKey(projectId));

                // A successful delete answers 204 NoContent, so true means the item existed and is
                // gone.
                return response.StatusCode == HttpStatusCode.NoContent;

            }
            catch (Exception ex)
            {
                // Every failure, NotFound included, is only written to the console and turned into
                // false, so callers cannot tell a missing item from any other error.
                Console.WriteLine(ex);
                return false;
            }
        }


        /// <summary>
        /// Edit a project period
        /// </summary>
        /// <param name="projectPeriod"></param>
        /// <returns>Returns the project period</returns>
        public async Task<ProjectPeriod> EditProjectPeriodAsync(ProjectPeriod projectPeriod)
        {
            try
            {
                projectPeriod.SetTrim();
                // The replace targets the item with this id in the partition of
                // projectPeriod.ProjectId. Changing ProjectId points the replace at a different
                // partition.
                ItemResponse<ProjectPeriod> response = await container.ReplaceItemAsync(projectPeriod, projectPeriod.Id, new PartitionKey(projectPeriod.ProjectId));
                return response;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Return the project period found by its id
        /// </summary>
        /// <param name="projectPeriodId"></param>
        /// <returns></returns>

        public async Task<ProjectPeriod?> GetProjectPeriodByIdAsync(string projectPeriodId)
        {
            try
            {


                // The id alone does not give the partition, so this runs a parameterized query
                // across partitions instead of a point read.
                QueryDefinition queryDefinition = new QueryDefinition(
                    new StringBuilder()
                        .Append("SELECT * FROM ProjectPeriod as pp")
                        .Append(" WHERE pp.id = @id")
                        .ToString())
                    .WithParameter("@id", projectPeriodId);

                FeedIterator<ProjectPeriod> query = container.GetItemQueryIterator<ProjectPeriod>(
                    queryDefinition
                    );

                // Stays as this empty instance only if the iterator yields no page at all; after
                // one page is read it is either an item or null.
                ProjectPeriod result = new ProjectPeriod();

                while (query.HasMoreResults)
                {
                    IEnumerable<ProjectPeriod> response = await query.ReadNextAsync();

                    // The first page holding the period gives the result. If no page holds it,
                    // the result is null.
                    result = response.LastOrDefault();
                    if (result != null)
                    {
                        break;
                    }


                }
                return result;
            }
            catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                // Only a NotFound CosmosException becomes null; any other exception reaches the
                // caller.
                return null;
            }
        }

        /// <summary>
        /// Return a project period found by its project id
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>

        public async Task<ProjectPeriod?> GetProjectPeriodAsync(string projectId)
        {
            try
            {


                // projectId is the partition key used by the writes, so this matches every period
                // of one project.
                QueryDefinition queryDefinition = new QueryDefinition(
                    new StringBuilder()
                        .Append("SELECT * FROM ProjectPeriod as pp")
                        .Append(" WHERE pp.projectId = @id")
                        .ToString())
                    .WithParameter("@id", projectId);

                FeedIterator<ProjectPeriod> query = container.GetItemQueryIterator<ProjectPeriod>(
                    queryDefinition
                    );

                ProjectPeriod result = new ProjectPeriod();

                while (query.HasMoreResults)
                {
                    IEnumerable<ProjectPeriod> response = await query.ReadNextAsync();

                    // Several periods can share a project id. The last item of the first page
                    // holding any is the one returned.
                    result = response.LastOrDefault();
                    if (result != null)
                    {
                        break;
                    }


                }
                return result;
            }
            catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
        }


        /// <summary>
        /// Return a project period found by its project owner id
        /// </summary>
        /// <param name="projectOwnerId"></param>
        /// <returns></returns>

        public async Task<ProjectPeriod?> GetProjectPeriodByOwnerIdAsync(string projectOwnerId)
        {
            try
            {


                // Matches on the partitionId nested inside the embedded project, not on the
                // period's own partition key.
                QueryDefinition queryDefinition = new QueryDefinition(
                    new StringBuilder()
                        .Append("SELECT * FROM ProjectPeriod as pp")
                        .Append(" WHERE pp.project.partitionId = @id ")
                        .ToString())
                    .WithParameter("@id", projectOwnerId);

                FeedIterator<ProjectPeriod> query = container.GetItemQueryIterator<ProjectPeriod>(
                    queryDefinition
                    );

                // As in the lookups above, the result is null once a page has been read and held
                // no item.
                ProjectPeriod result = new ProjectPeriod();

                while (query.HasMoreResults)
                {
                    IEnumerable<ProjectPeriod> response = await query.ReadNextAsync();

                    // Here the first item of the first page holding any is kept.
                    result = response.FirstOrDefault();
                    if (result != null)
                    {
                        break;
                    }
                }

                return result;
            }
            catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the all project periods that match the given query parameters
        /// </summary>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <param name="queryParameters"></param>
        /// <returns></returns>
        public async Task<Paginate<ProjectPeriodShort>> GetProjectPeriodListAsync(int page, int pageSize, List<IQueryParameter> queryParameters)
        {
            {
                // Keeps only periods whose embedded project has a readableId that is defined, not
                // null and not empty; the trailing space lets the filters below append directly.
                string baseQuery = "SELECT projectperiod.id, projectperiod.projectId, projectperiod.status, projectperiod.project, projectperiod.projectSdg, projectperiod.pdrps, projectperiod.startDate, projectperiod.endDate, projectperiod.project.address.country, projectperiod.createdAt, projectperiod.updatedAt FROM ProjectPeriod projectperiod WHERE IS_DEFINED(projectperiod.project.readableId) AND projectperiod.project.readableId != null AND projectperiod.project.readableId != '' ";

                StringBuilder queryBuilder = new StringBuilder(baseQuery);
                // Stays true unless some parameter filters on status itself.
                bool addStatusFilter = true;

                if (queryParameters.Count > 0)
                {
                    for (int i = 0; i < queryParameters.Count; i++)
                    {

                        // Each parameter contributes a SQL snippet, and the snippets are joined to
                        // the base query with AND; an empty snippet adds no clause, but its
                        // parameters are still bound below.
                        var querySnippet = queryParameters[i].GetQuery();
                        if (!string.IsNullOrEmpty(querySnippet))
                        {
                            queryBuilder.Append(" AND ").Append(querySnippet);
                        }

                        //is there a committed or waiting or awaiting  query, if so, suppress the filter. 
                        if (querySnippet.Contains("projectperiod.status"))
                        {
                            // For example, a parameter whose snippet contains projectperiod.status
                            // = @status switches off the default status list, so its own status
                            // filter decides alone.
                            addStatusFilter = false;
                        }

                    }
                }

                if (addStatusFilter)
                {
                    // Without a status parameter, only listed, verified and validated periods are
                    // returned.
                    queryBuilder.Append(" AND projectperiod.status IN ('listed', 'verified', 'validated')");
                }

                // page is zero-based: page 2 with pageSize 10 gives OFFSET 20 LIMIT 10, that is,
                // items 21 to 30.
                int offset = page * pageSize;
                queryBuilder.Append(" OFFSET " + offset + " LIMIT " + pageSize);

                QueryDefinition queryDefinition = new QueryDefinition(queryBuilder.ToString());

                // Parameter values are bound by name and not put into the SQL text; each name used
                // in a snippet must be bound here.
                foreach (var queryParameter in queryParameters)
                {
                    var parameters = queryParameter.GetParameters();

                    foreach (var parameter in parameters)
                    {
                        queryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }

                List<ProjectPeriodShort> projectResults = new List<ProjectPeriodShort>();

                try
                {
                    //Get all the project periods that match the query
                    var projectsQueryable = container.GetItemQueryIterator<ProjectPeriod>(queryDefinition);

                    while (projectsQueryable.HasMoreResults)
                    {
                        var newProjects = await projectsQueryable.ReadNextAsync();


                        foreach (var projectPeriodResult in newProjects)
                        {
                            // A pdrp id is reported only for validated periods, and then only the
                            // first pdrp with status approved; every other period gets null.
                            string? pdrpId = null;
                            if (projectPeriodResult.Status.Equals("validated", StringComparison.OrdinalIgnoreCase))
                            {
                                var approvedPdrp = projectPeriodResult.Pdrps.FirstOrDefault(p => p.Status.Equals("approved", StringComparison.OrdinalIgnoreCase));
                                if (approvedPdrp != null)
                                {
                                    pdrpId = approvedPdrp.PdrpId;
                                }
                            }

                            List<SdgChoice> projectSdg = projectPeriodResult.GetSdgs();

                            // A period without an embedded project gets "N/A" for its readable id,
                            // title and partition id, and an empty string for its country.
                            ProjectPeriodShort projectResultDTO = new()
                            {
                                Id = projectPeriodResult.Id,
                                Country = projectPeriodResult.Project?.Address.Country ?? string.Empty,
                                StartDate = projectPeriodResult.StartDate,
                                EndDate = projectPeriodResult.EndDate,
                                UpdatedAt = projectPeriodResult.UpdatedAt,
                                CreatedAt = projectPeriodResult.CreatedAt,
                                ProjectId = projectPeriodResult.ProjectId,
                                ReadableId = projectPeriodResult.Project?.ReadableId ?? "N/A",
                                Title = projectPeriodResult.Project?.Title ?? "N/A",
                                PartitionId = projectPeriodResult.Project?.PartitionId ?? "N/A",
                                Status = projectPeriodResult.Status,
                                ProjectSdg = projectSdg,
                                Pdrps = pdrpId
                            };

                            projectResults.Add(projectResultDTO);
                        }
                    }

                    // Data holds only the requested page; TotalCount is filled from the separate
                    // count query.
                    Paginate<ProjectPeriodShort> paginateProjects = new()
                    {
                        Data = projectResults
                    };

                    // Rebuilds the count query from the same builder by swapping the projection
                    // for SELECT VALUE COUNT(1), so the appended parameter filters carry over to
                    // the count.
                    queryBuilder.Replace(baseQuery, "SELECT VALUE COUNT(1) FROM ProjectPeriod as projectperiod WHERE IS_DEFINED(projectperiod.project.readableId) AND projectperiod.project.readableId != null AND projectperiod.project.readableId != ''");

                    if (addStatusFilter)
                    {
                        queryBuilder.Append(" AND projectperiod.status IN ('listed', 'verified', 'validated')");
                    }


                    // Removes the paging clause wherever it now sits in the text, so the count
                    // covers every match and not just this page.
                    queryBuilder.Replace(" OFFSET " + offset + " LIMIT " + pageSize, string.Empty);
                    // A new QueryDefinition carries no parameters, so each one is bound again.
                    queryDefinition = new QueryDefinition(queryBuilder.ToString());
                    foreach (var queryParameter in queryParameters)
                    {
                        var parameters = queryParameter.GetParameters();

                        foreach (var parameter in parameters)
                        {
                            queryDefinition.WithParameter(parameter.Key, parameter.Value);
                        }
                    }
                    // This second round trip runs only after the page query succeeded.
                    paginateProjects.TotalCount = await GetProjectPeriodsCountAsync(queryDefinition);



                    return paginateProjects;
                }
                catch (CosmosException ex)
                {
                    // A failure of either query is written to the console and rethrown.
                    Console.WriteLine($"Cosmos DB error occurred. Status code: {ex.StatusCode}, Message: {ex.Message}");
                    throw;
                }
                catch (Newtonsoft.Json.JsonException ex)
                {
                    // Deserialization errors are logged and rethrown with the original stack, like
                    // the other catches here.
                    Console.WriteLine("JSON parsing error: " + ex.Message);
                    throw;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("An error occurred: " + ex.Message);
                    throw;
                }

            }
        }

        /// <summary>
        /// Runs a SELECT VALUE COUNT(1) query; each page's first value replaces the previous one,
        /// so the value from the last page read is returned.
        /// </summary>
        private async Task<int> GetProjectPeriodsCountAsync(QueryDefinition queryDefinition)
        {
            var query = container.GetItemQueryIterator<int>(queryDefinition);

            int totalCount = 0;

            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                // A page with no values gives 0 through FirstOrDefault.
                totalCount = response.Resource.FirstOrDefault();


            }


            return totalCount;
        }

        /// <summary>
        /// Public counterpart of GetProjectPeriodListAsync: it builds and counts the query the same
        /// way, selects baselineResults instead of country and timestamps, and adds the claim to
        /// each DTO.
        /// </summary>
        public async Task<Paginate<ProjectPeriodPublicShort>> GetPublicProjectPeriodListAsync(int page, int pageSize, List<IQueryParameter> queryParameters)
        {
            string initQuery = "SELECT projectperiod.id, projectperiod.projectId, projectperiod.status, projectperiod.startDate, projectperiod.endDate, projectperiod.project, projectperiod.projectSdg, projectperiod.pdrps, projectperiod.baselineResults FROM ProjectPeriod projectperiod WHERE IS_DEFINED(projectperiod.project.readableId) AND projectperiod.project.readableId != null AND projectperiod.project.readableId != '' ";
            StringBuilder queryString = new StringBuilder(initQuery);
            bool addStatusFilter = true;

            if (queryParameters.Count > 0)
            {
                for (int i = 0; i < queryParameters.Count; i++)
                {

                    string querySnippet = queryParameters[i].GetQuery();
                    if (!string.IsNullOrEmpty(querySnippet))
                    {
                        queryString.Append(" AND ").Append(querySnippet);
                    }


                    //is there a committed or waiting or awaiting  query, if so, suppress the filter. 
                    if (querySnippet.Contains("projectperiod.status"))
                    {
                        addStatusFilter = false;
                    }

                }
            }

            if (addStatusFilter)
            {
                queryString.Append(" AND projectperiod.status IN ('listed', 'verified', 'validated')");
            }

            // Same zero-based paging as above: page 0 with pageSize 25 gives OFFSET 0 LIMIT 25.
            int offset = page * pageSize;
            queryString.Append(" OFFSET " + offset + " LIMIT " + pageSize);

            QueryDefinition queryDefinition = new QueryDefinition(queryString.ToString());

            foreach (var queryParameter in queryParameters)
            {
                var parameters = queryParameter.GetParameters();

                foreach (var parameter in parameters)
                {
                    queryDefinition.WithParameter(parameter.Key, parameter.Value);
                }
            }

            List<ProjectPeriodPublicShort> projectPeriodResults = new List<ProjectPeriodPublicShort>();

            try
            {
                // Get all the project periods that match the query
                var projectsQueryable = container.GetItemQueryIterator<ProjectPeriod>(queryDefinition);

                while (projectsQueryable.HasMoreResults)
                {
                    var newProjects = await projectsQueryable.ReadNextAsync();

                    foreach (var projectPeriodResult in newProjects)
                    {
                        string? pdrpId = null;
                        // As above, the pdrp id comes from the first approved pdrp, and only for a
                        // validated period.
                        if (projectPeriodResult.Status.Equals("validated", StringComparison.OrdinalIgnoreCase))
                        {
                            var pdrp = projectPeriodResult.Pdrps.FirstOrDefault(pdrp => pdrp.Status.Equals("approved", StringComparison.OrdinalIgnoreCase));
                            if (pdrp != null)
                            {
                                pdrpId = pdrp.PdrpId;
                            }
                        }

                        List<SdgChoice> projectSdg = projectPeriodResult.GetSdgs();

                        // Unlike the internal list, a missing project gives "N/A" for the country,
                        // and Claim is read from BaselineResults without a null guard.
                        ProjectPeriodPublicShort projectResultDTO = new()
                        {
                            Id = projectPeriodResult.Id,
                            ProjectId = projectPeriodResult.ProjectId,
                            ReadableId = projectPeriodResult.Project?.ReadableId ?? "N/A",
                            Title = projectPeriodResult.Project?.Title ?? "N/A",
                            PartitionId = projectPeriodResult.Project?.PartitionId ?? "N/A",
                            Status = projectPeriodResult.Status,
                            ProjectSdg = projectSdg,
                            Pdrps = pdrpId,
                            Country = projectPeriodResult.Project?.Address.Country ?? "N/A",
                            StartDate = projectPeriodResult.StartDate,
                            EndDate = projectPeriodResult.EndDate,
                            Claim = projectPeriodResult.BaselineResults.Claim
                        };

                        projectPeriodResults.Add(projectResultDTO);
                    }
                }

                Paginate<ProjectPeriodPublicShort> paginateProjects = new()
                {
                    Data = projectPeriodResults
                };

                // Swaps the projection for the count query, keeping the parameter filters already
                // appended.
                queryString.Replace(initQuery, "SELECT VALUE COUNT(1) FROM ProjectPeriod as projectperiod WHERE IS_DEFINED(projectperiod.project.readableId) AND projectperiod.project.readableId != null AND projectperiod.project.readableId != ''");

                if (addStatusFilter)
                {
                    queryString.Append(" AND projectperiod.status IN ('listed', 'verified', 'validated')");
                }


                // The paging clause is dropped so that TotalCount counts every match.
                queryString.Replace(" OFFSET " + offset + " LIMIT " + pageSize, string.Empty);
                queryDefinition = new QueryDefinition(queryString.ToString());
                foreach (var queryParameter in queryParameters)
                {
                    var parameters = queryParameter.GetParameters();

                    foreach (var parameter in parameters)
                    {
                        queryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }
                // The total comes from a separate query, so it can differ from the data if
                // documents change between the two calls.
                paginateProjects.TotalCount = await GetProjectPeriodsCountAsync(queryDefinition);

                return paginateProjects;
            }

            catch (CosmosException ex)
            {
                // Any error is written to the console and rethrown.
                Console.WriteLine($"Cosmos DB error occurred. Status code: {ex.StatusCode}, Message: {ex.Message}");
                throw;
            }
            catch (Newtonsoft.Json.JsonException ex)
            {
                Console.WriteLine("JSON parsing error: " + ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred: " + ex.Message);
                throw;
            }
        }






    }
}
