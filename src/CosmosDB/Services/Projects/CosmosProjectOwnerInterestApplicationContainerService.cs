/*
 * Stores project owner interest applications in their own container, where each item's id is also
 * its partition key. Creating one, either directly or through a transactional batch, runs SetTrim
 * and CompleteInterestModel first; that step sets Pending status and puts one shared timestamp on
 * the application and its sections. Edits replace the whole document. Listing builds a paged query
 * ordered by updatedAt, then rewrites the same text into a count query to get the total.
 * GetCountAsync always counts active applications only.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public class CosmosProjectOwnerInterestApplicationContainerService : ICosmosProjectOwnerInterestApplicationContainerService
    {
        private readonly Container container;
        public CosmosProjectOwnerInterestApplicationContainerService(CosmosClient dbClient, string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "ProjectOwnerInterestApplication");
        }

        public async Task<Paginate<ProjectOwnerInterestApplication>> GetAllProjectOwnerInterestApplicationAsync(List<IQueryParameter> queryParameters, int page, int pageSize)
        {
            StringBuilder queryString = new StringBuilder("SELECT * FROM ProjectOwnerInterestApplication as piaf");

            // Append additional conditions to the query; an empty GetQuery adds no condition
            var conditions = queryParameters.Select(p => p.GetQuery()).Where(q => !string.IsNullOrEmpty(q)).ToList();
            if (conditions.Count > 0)
            {
                queryString.Append(" WHERE ").Append(conditions[0]);
                for (int i = 1; i < conditions.Count; i++)
                {
                    queryString.Append(" AND ").Append(conditions[i]);
                }
            }

            // Page numbers start at zero: page 2 with pageSize 10 gives OFFSET 20 LIMIT 10, which
            // is items 21 to 30.
            var offset = page * pageSize;
            queryString.Append($" ORDER BY piaf.updatedAt DESC OFFSET {offset} LIMIT {pageSize}");

            var queryDefinition = new QueryDefinition(queryString.ToString());

            // Set parameters
            foreach (var parameter in queryParameters)
            {
                var dictionary = parameter.GetParameters();
                foreach (var item in dictionary)
                {
                    var key = item.Key;
                    var value = item.Value;

                    queryDefinition.WithParameter(key, value);
                }
            }

            var query = container.GetItemQueryIterator<ProjectOwnerInterestApplication>(queryDefinition);

            List<ProjectOwnerInterestApplication> results = new List<ProjectOwnerInterestApplication>();
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                results.AddRange(response.ToList());
            }

            // TotalCount starts at 0 and is replaced by the count query below.
            Paginate<ProjectOwnerInterestApplication> paginatePiafs = new Paginate<ProjectOwnerInterestApplication>()
            {
                Data = results,
                TotalCount = 0
            };

            // The rewrite turns the SELECT into VALUE COUNT(1) and removes the ordering and
            // paging, so the total covers all matches. Both search strings must match the text
            // built above exactly, or the paging clause stays in the count query.
            queryString.Replace("SELECT * FROM ProjectOwnerInterestApplication as piaf", "SELECT VALUE COUNT(1) FROM ProjectOwnerInterestApplication as piaf");
            queryString.Replace($" ORDER BY piaf.updatedAt DESC OFFSET {offset} LIMIT {pageSize}", string.Empty);

            // A new QueryDefinition carries no parameters, so they are bound again from the same
            // list.
            queryDefinition = new QueryDefinition(queryString.ToString());

            // Set parameters
            foreach (var parameter in queryParameters)
            {
                var dictionary = parameter.GetParameters();
                foreach (var item in dictionary)
                {
                    var key = item.Key;
                    var value = item.Value;

                    queryDefinition.WithParameter(key, value);
                }
            }

            paginatePiafs.TotalCount = await GetPIAFCountAsync(queryDefinition);

            return paginatePiafs;
        }

        public async Task<ProjectOwnerInterestApplication?> GetProjectOwnerInterestApplicationAsync(string id)
        {
            try
            {
                // The id is used as the partition key as well, matching how creation stores the
                // item.
                return (await container.ReadItemAsync<ProjectOwnerInterestApplication>(id, new PartitionKey(id))).Resource;
            }
            catch (CosmosException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return default;
                }

                throw;
            }
        }

        public async Task<ProjectOwnerInterestApplication?> CreateProjectOwnerInterestApplicationAsync(ProjectOwnerInterestApplication interest)
        {
            interest.SetTrim();
            CompleteInterestModel(interest);

            // The partition key is the application's own id, so each application sits in its own
            // partition.
            return (await container.CreateItemAsync(interest, new PartitionKey(interest.Id))).Resource;
        }

        public TransactionalBatch CreateProjectOwnerInterestApplicationBatch(ProjectOwnerInterestApplication interest)
        {
            interest.SetTrim();

            // The batch is tied to this application's partition, so any other operation added to
            // it must target the same key. The caller has to execute the batch.
            TransactionalBatch batch = container.CreateTransactionalBatch(new PartitionKey(interest.Id));

            // The model is completed before it is queued, so the batched item carries Pending
            // status and the timestamps.
            CompleteInterestModel(interest);
            batch.CreateItem(interest);
            return batch;
        }


        /// <summary>
        /// ProjectOwner, ProjectDescription, ProjectAddress and ProjectArea must all be non-null,
        /// or this throws before any request is made. Every stamp reuses the CreatedAt value.
        /// </summary>
        private void CompleteInterestModel(ProjectOwnerInterestApplication interest)
        {
            interest.Status = ProjectOwnerInterestApplication.Statuses.Pending;
            interest.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
            interest.UpdatedAt = interest.CreatedAt;
            interest.ProjectOwner.UpdatedAt = interest.CreatedAt;
            interest.ProjectDescription.UpdatedAt = interest.CreatedAt;
            interest.ProjectAddress.UpdatedAt = interest.CreatedAt;
            interest.ProjectArea.OwnershipUpdatedAt = interest.CreatedAt;
            interest.ProjectArea.BoundariesUpdatedAt = interest.CreatedAt;
        }

        /// <summary>
        /// Only UpdatedAt is refreshed here; status, CreatedAt and the section timestamps are
        /// stored just as the caller sent them.
        /// </summary>
        public async Task<ProjectOwnerInterestApplication?> EditProjectOwnerInterestApplicationAsync(ProjectOwnerInterestApplication interest)
        {

            interest.SetTrim();
            interest.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();

            return (await container.ReplaceItemAsync(interest, interest.Id, new PartitionKey(interest.Id))).Resource;
        }

        public async Task<int> GetCountAsync(List<IQueryParameter> queryParameters)
        {
            // The fixed isActive condition means every parameter fragment is appended with AND; an
            // empty list counts all active applications.
            StringBuilder queryString = new StringBuilder("SELECT VALUE COUNT(1) FROM ProjectOwnerInterestApplication as projectOwner WHERE projectOwner.isActive = @isActive");

            // Append additional conditions to the query
            foreach (var parameter in queryParameters)
            {
                queryString.Append(" AND ").Append(parameter.GetQuery());
            }

            var queryDefinition = new QueryDefinition(queryString.ToString())
                .WithParameter("@isActive", true);

            // Set parameters
            foreach (var parameter in queryParameters)
            {
                var dictionary = parameter.GetParameters();
                foreach (var item in dictionary)
                {
                    var key = item.Key;
                    var value = item.Value;

                    queryDefinition.WithParameter(key, value);
                }
            }

            // VALUE COUNT(1) returns bare integers. The loop keeps the first value of the last
            // page read, and stays at 0 when no page comes back.
            var query = container.GetItemQueryIterator<int>(queryDefinition);

            var count = 0;
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                count = response.Resource.FirstOrDefault();
            }

            return count;
        }

        /// <summary>
        /// This runs a count query that the caller has already built and bound, using the same
        /// page-reading loop as GetCountAsync.
        /// </summary>
        private async Task<int> GetPIAFCountAsync(QueryDefinition queryDefinition)
        {
            var query = container.GetItemQueryIterator<int>(queryDefinition);

            var count = 0;
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                count = response.Resource.FirstOrDefault();
            }

            return count;
        }
    }
}
