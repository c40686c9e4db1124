/*
 * Stores and reads project design review plans in the Cosmos DB container named PDRP, using each
 * plan's project period id as its partition key value. Writes either replace a whole document or
 * send patch operations that set a top-level section, refresh the updatedAt stamp, or add or
 * replace entries in the projectArea fields array, and string and object payloads are trimmed
 * before most writes. Point reads and partition-keyed writes need both the document id and its
 * project period id. The query methods filter on document properties without a partition key.
 * Error handling differs by method: some return null or false, others rethrow.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PDRP;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public class CosmosProjectDesignReviewPlanContainerService : ICosmosProjectDesignReviewPlanContainerService
    {
        /// <summary>
        /// Resolved once in the constructor and shared by every method of the service.
        /// </summary>
        private readonly Container container;

        public CosmosProjectDesignReviewPlanContainerService(
            CosmosClient dbClient,
            string databaseName)
        {
            // GetContainer only builds a reference without contacting the service, so a missing
            // database or PDRP container surfaces on the first operation rather than here.
            container = dbClient.GetContainer(databaseName, "PDRP");
        }

        /// <summary>
        /// Create PDRP
        /// </summary>
        /// <param name="projectDesignReviewPlan"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlan?> CreateAsync(ProjectDesignReviewPlan projectDesignReviewPlan)
        {

            // A trimming failure is only logged, so the document is still created, possibly
            // untrimmed.
            try
            {
                projectDesignReviewPlan.SetTrim<ProjectDesignReviewPlan>();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            // Both stamps come from one clock read, so a new plan starts with updatedAt equal to
            // createdAt.
            projectDesignReviewPlan.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
            projectDesignReviewPlan.UpdatedAt = projectDesignReviewPlan.CreatedAt;
            // Creation fails with a conflict if a document with the same id already exists in that
            // project period's partition, and that exception is not caught here.
            return (await container.CreateItemAsync(projectDesignReviewPlan, new PartitionKey(projectDesignReviewPlan.ProjectPeriodId))).Resource;
        }

        /// <summary>
        /// Remove PDRP
        /// </summary>
        /// <param name="id"></param>
        /// <param name="projectPeriodId"></param>
        /// <returns></returns>
        public async Task<bool> DeleteAsync(string id, string projectPeriodId)
        {
            try
            {
                // Only a 204 No Content response counts as success; any exception, including
                // not-found for a wrong id or partition, is logged and reported as false.
                return (await container.DeleteItemAsync<ProjectDesignReviewPlan>(id, new PartitionKey(projectPeriodId))).StatusCode == HttpStatusCode.NoContent;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }

        /// <summary>
        /// Update PDRP
        /// </summary>
        /// <param name="projectDesignReviewPlan"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlan> EditAsync(ProjectDesignReviewPlan projectDesignReviewPlan)
        {
            // Unlike CreateAsync, a trimming failure here is not caught and aborts the update.
            projectDesignReviewPlan.SetTrim<ProjectDesignReviewPlan>();
            // Only updatedAt is refreshed; createdAt is written back exactly as the caller
            // supplied it, so the object must carry the stored value.
            projectDesignReviewPlan.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
            // Replace needs an existing document under this id and project period partition, and
            // overwrites the stored document with the whole given object.
            return (await container.ReplaceItemAsync(projectDesignReviewPlan, projectDesignReviewPlan.Id, new PartitionKey(projectDesignReviewPlan.ProjectPeriodId))).Resource;
        }

        /// <summary>
        /// Patch field
        /// </summary>
        /// <param name="id"></param>
        /// <param name="partitionId"></param>
        /// <param name="field"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlan> PatchFieldAsync(string id, string partitionId, ProjectAreaField field, int? index = null)
        {
            try
            {
                List<PatchOperation> operations = new List<PatchOperation>();
                // With an index, the entry at that array position is replaced, e.g. index 2
                // targets /projectArea/fields/2, which must already exist; without one, the '-'
                // path appends the field to the end of the array.
                if (index is not null)
                {
                    operations.Add(PatchOperation.Replace($"/projectArea/fields/{index}", field));
                }
                else
                {
                    operations.Add(PatchOperation.Add("/projectArea/fields/-", field));
                }
                // The partition key value is the project period id.
                return (await container.PatchItemAsync<ProjectDesignReviewPlan>(id, new PartitionKey(partitionId), operations)).Resource;
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so callers still see the failure.
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Update PDRP with C# object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pdrpId"></param>
        /// <param name="partitionId"></param>
        /// <param name="model"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlan?> EditAsync<T>(string pdrpId, string partitionId, T model, string section)
        {
            try
            {
                // Trimming runs inside the try, so its failure also ends in a null result.
                model.SetTrim<T>();

                // A patch Add replaces a property that exists and creates one that does not, so
                // section, e.g. projectDescription becoming /projectDescription, may name a new or
                // existing property; both operations go in one request.
                return (await container.PatchItemAsync<ProjectDesignReviewPlan>(pdrpId, new PartitionKey(partitionId), new[]
                    {
                        PatchOperation.Add(@"/updatedAt", DateTime.UtcNow.ToUnixTimestamp()),
                        PatchOperation.Add(@"/" + section, model)
                    })).Resource;
            }
            catch (Exception e)
            {
                // Any failure, such as a missing document or an invalid section path, is logged
                // and returned as null.
                Console.WriteLine(e);
                return null;
            }
        }

        /// <summary>
        /// Update PDRP with string
        /// </summary>
        /// <param name="pdrpId"></param>
        /// <param name="partitionId"></param>
        /// <param name="data"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlan> EditAsync(string pdrpId, string partitionId, string data, string section)
        {
            // Surrounding whitespace is stripped before storing; this overload catches nothing, so
            // patch failures reach the caller.
            data = data.Trim();
            return (await container.PatchItemAsync<ProjectDesignReviewPlan>(pdrpId, new PartitionKey(partitionId), new[]
                {
                    PatchOperation.Add(@"/updatedAt", DateTime.UtcNow.ToUnixTimestamp()),
                    PatchOperation.Add(@"/" + section, data)
                })).Resource;
        }

        /// <summary>
        /// Update PDRP with int
        /// </summary>
        /// <param name="pdrpId"></param>
        /// <param name="partitionId"></param>
        /// <param name="data"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlan?> EditAsync(string pdrpId, string partitionId, int data, string section)
        {
            // Same two-operation patch as the string overload but without trimming; failures
            // propagate to the caller.
            return (await container.PatchItemAsync<ProjectDesignReviewPlan>(pdrpId, new PartitionKey(partitionId), new[]
                {
                    PatchOperation.Add(@"/updatedAt", DateTime.UtcNow.ToUnixTimestamp()),
                    PatchOperation.Add(@"/" + section, data)
                })).Resource;
        }

        /// <summary>
        /// Get one PDRP
        /// </summary>
        /// <param name="pdrpId"></param>
        /// <param name="partitionId"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlan?> GetAsync(string pdrpId, string partitionId)
        {
            try
            {
                // The ItemResponse is converted implicitly to the document it carries.
                return await container.ReadItemAsync<ProjectDesignReviewPlan>(pdrpId, new PartitionKey(partitionId));
            }
            catch (CosmosException ex)
            {
                // Only a missing document maps to null; other Cosmos errors, such as throttling,
                // are rethrown.
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }
        }

        /// <summary>
        /// Get latest PDRP from Project
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlan?> GetLatestPDRPAsync(string projectId)
        {
            // Remains this empty placeholder only if the iterator yields no pages; otherwise it is
            // replaced by the query result, which is null when nothing matches.
            ProjectDesignReviewPlan projectDesignReviewPlan = new ProjectDesignReviewPlan();

            try
            {
                // No partition key is given, so the query fans out across partitions.
                String sqlQueryText = "SELECT top 1 * FROM PDRP WHERE PDRP.projectId = @projectId order by PDRP.createdAt desc";
                // Ordering by createdAt descending makes TOP 1 pick the plan created most recently
                // for the project, across all of its periods.
                var queryDefinition = new QueryDefinition(sqlQueryText).WithParameter("@projectId", projectId);

                var query = container.GetItemQueryIterator<ProjectDesignReviewPlan>(queryDefinition);
                // Pages are read until one holds the single TOP 1 result; FirstOrDefault yields
                // null when nothing matches.
                while (query.HasMoreResults)
                {
                    projectDesignReviewPlan = (await query.ReadNextAsync()).FirstOrDefault();
                    if (projectDesignReviewPlan != null)
                    {
                        break;
                    }
                }

                return projectDesignReviewPlan;
            }
            catch (CosmosException ex)
            {
                // Query errors other than not-found propagate, since no general catch follows
                // here.
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }
        }

        /// <summary>
        /// Get specific PDRP for Project Period
        /// </summary>
        /// <param name="id"></param>
        /// <param name="projectId"></param>
        /// <param name="projectPeriodId"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlan?> GetForProjectPeriodAsync(string id, string projectId, string projectPeriodId)
        {
            ProjectDesignReviewPlan projectDesignReviewPlan = new ProjectDesignReviewPlan();
            try
            {
                // A document is returned only when its id, project id and project period id all
                // match the given values.
                String sqlQueryText = "SELECT TOP 1 * FROM PDRP WHERE PDRP.id = @pdrpsId AND PDRP.projectId = @projectId AND PDRP.projectPeriodId = @projectPeriodId ORDER BY PDRP.createdAt DESC";
                var queryDefinition = new QueryDefinition(sqlQueryText)
                    .WithParameter("@pdrpsId", id)
                    .WithParameter("@projectId", projectId)
                    .WithParameter("@projectPeriodId", projectPeriodId);

                var query = container.GetItemQueryIterator<ProjectDesignReviewPlan>(queryDefinition);
                while (query.HasMoreResults)
                {
                    projectDesignReviewPlan = (await query.ReadNextAsync()).FirstOrDefault();
                    if (projectDesignReviewPlan != null)
                    {
                        break;
                    }
                }

                return projectDesignReviewPlan;
            }
            catch (CosmosException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }
            catch (Exception e)
            {
                // Any non-Cosmos error, for example during deserialization, is logged and returned
                // as null instead of reaching the caller.
                Console.WriteLine($"Error: {e}");
                return null;
            }
        }

        /// <summary>
        /// Get a PDRP by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlan?> GetByPdrpIdAsync(string id)
        {
            // Filters on id alone with no partition key, so the lookup spans partitions and
            // returns the first match found; no errors are caught.
            String sqlQueryText = "SELECT * FROM PDRP WHERE PDRP.id = @id";
            var queryDefinition = new QueryDefinition(sqlQueryText).WithParameter("@id", id);

            var query = container.GetItemQueryIterator<ProjectDesignReviewPlan>(queryDefinition);
            ProjectDesignReviewPlan pdrp = new ProjectDesignReviewPlan();
            while (query.HasMoreResults)
            {
                pdrp = (await query.ReadNextAsync()).FirstOrDefault();
                if (pdrp != null)
                {
                    break;
                }
            }

            return pdrp;
        }

        public async Task<ProjectDesignReviewPlan> GetForProjectAsync(string projectId, string projectPeriodId)
        {
            // Among the project's plans for this period, the one that sorts first by status in
            // ascending order is returned, or null when none match.
            String sqlQueryText = "SELECT top 1 * FROM PDRP WHERE PDRP.projectPeriodId = @projectPeriodId AND PDRP.projectId = @projectId ORDER BY PDRP.status";
            var queryDefinition = new QueryDefinition(sqlQueryText).WithParameter("@projectId", projectId).WithParameter("@projectPeriodId", projectPeriodId);

            var query = container.GetItemQueryIterator<ProjectDesignReviewPlan>(queryDefinition);
            ProjectDesignReviewPlan pdrp = new ProjectDesignReviewPlan();
            while (query.HasMoreResults)
            {
                pdrp = (await query.ReadNextAsync()).FirstOrDefault();
                if (pdrp != null)
                {
                    break;
                }
            }

            return pdrp;
        }

        /// <summary>
        /// Get all Rejected PDRP
        /// </summary>
        /// <param name="projectPeriodId"></param>
        /// <returns></returns>
        public async Task<List<ProjectDesignReviewPlan>> GetAllRejectedAsync(string projectPeriodId)
        {
            // Cosmos string comparison is case-sensitive, so only the exact lowercase value
            // rejected matches.
            StringBuilder query = new StringBuilder("SELECT * FROM PDRP WHERE PDRP.projectPeriodId = @projectPeriodId AND PDRP.status = @status");
            var queryDefinition = new QueryDefinition(query.ToString())
                .WithParameter("@projectPeriodId", projectPeriodId)
                .WithParameter("@status", "rejected");

            FeedIterator<ProjectDesignReviewPlan> queryResultSetIterator = container.GetItemQueryIterator<ProjectDesignReviewPlan>(queryDefinition);
            List<ProjectDesignReviewPlan> results = new List<ProjectDesignReviewPlan>();

            // Every page is drained, so the full result set is held in memory before returning.
            while (queryResultSetIterator.HasMoreResults)
            {
                FeedResponse<ProjectDesignReviewPlan> response = await queryResultSetIterator.ReadNextAsync();
                results.AddRange(response.ToList());
            }
            return results;
        }

        /// <summary>
        /// Get all PDRP
        /// </summary>
        /// <param name="queryParameters"></param>
        /// <returns></returns>
        public async Task<List<ProjectDesignReviewPlan>> GetAllAsync(List<IQueryParameter> queryParameters)
        {
            // The trailing space separates the alias from any clauses the helper appends from
            // queryParameters.
            StringBuilder query = new StringBuilder("SELECT * FROM PDRP ");
            var queryDefinition = DBServiceHelper.GetQueryDefinition(queryParameters, query);

            FeedIterator<ProjectDesignReviewPlan> queryResultSetIterator = container.GetItemQueryIterator<ProjectDesignReviewPlan>(queryDefinition);
            List<ProjectDesignReviewPlan> results = new List<ProjectDesignReviewPlan>();

            while (queryResultSetIterator.HasMoreResults)
            {
                FeedResponse<ProjectDesignReviewPlan> response = await queryResultSetIterator.ReadNextAsync();
                results.AddRange(response.ToList());
            }
            return results;
        }

        /// <summary>
        /// Get Project Period PDRP for projects public page
        /// </summary>
        /// <param name="id"></param>
        /// <param name="projectId"></param>
        /// <param name="projectPeriodId"></param>
        /// <returns></returns>
        public async Task<ProjectDesignReviewPlanPublic?> GetForPublicProjectPeriodAsync(string id, string projectId, string projectPeriodId)
        {
            ProjectDesignReviewPlanPublic result = new ProjectDesignReviewPlanPublic();
            try
            {
                // The projection returns only the listed properties, so every other property of
                // the deserialized plan keeps its default value.
                String sqlQueryText = "SELECT TOP 1 PDRP.projectId, PDRP.projectOwnerId, PDRP.projectLocation, PDRP.projectDescription, PDRP.projectSdg, PDRP.pdrpPdfRegistry, PDRP.claimId, PDRP.projectPeriodId FROM PDRP WHERE PDRP.id = @pdrpsId AND PDRP.projectId = @projectId AND PDRP.projectPeriodId = @projectPeriodId ORDER BY PDRP.createdAt DESC";
                var queryDefinition = new QueryDefinition(sqlQueryText)
                    .WithParameter("@pdrpsId", id)
                    .WithParameter("@projectId", projectId)
                    .WithParameter("@projectPeriodId", projectPeriodId);

                var query = container.GetItemQueryIterator<ProjectDesignReviewPlan>(queryDefinition);

                // Only the first page is read; if it holds no match, the null queryResult makes
                // the first property access throw, which the general catch below turns into a
                // logged null.
                if (query.HasMoreResults)
                {
                    var queryResult = (await query.ReadNextAsync()).FirstOrDefault();
                    result.ProjectId = queryResult!.ProjectId!;
                    result.ProjectOwnerId = queryResult!.ProjectOwnerId!;
                    result.Country = queryResult!.ProjectLocation.Country!;
                    result.Description = queryResult!.ProjectDescription.Description!;
                    result.ProjectSdg = queryResult!.ProjectSdg;
                    result.PdrpPdfRegistry = queryResult!.PdrpPdfRegistry;
                    result.ClaimId = queryResult!.ClaimId;
                    result.ProjectPeriodId = queryResult!.ProjectPeriodId;

                    // Ghg contents are copied only when the description and its Ghg list are
                    // present, creating the result list if needed; each entry contributes its
                    // Content string.
                    if (queryResult != null && queryResult.ProjectDescription != null && queryResult.ProjectDescription.Ghg != null)
                    {
                        if (result.Ghg == null)
                            result.Ghg = new List<string>();
                        result.Ghg.AddRange(queryResult!.ProjectDescription.Ghg.Select(ghg => ghg.Content));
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
            catch (Exception e)
            {
                Console.WriteLine($"Error: {e}");
                return null;
            }
        }
    }
}
