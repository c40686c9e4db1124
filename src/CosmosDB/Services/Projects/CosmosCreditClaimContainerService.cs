/*
 * Stores and queries CreditClaim documents in the "CreditClaim" Cosmos container, where
 * ProjectPeriodId is the partition key. Writes run the claim's SetTrim extension and then create
 * or replace the document under that key. Point reads need both the id and the ProjectPeriodId,
 * while lookups by id alone or by period run as queries. The three paged listings follow one
 * pattern: a parameterized SELECT gets one extra clause per IQueryParameter, is paged with OFFSET
 * and LIMIT, and is drained into a list. A COUNT(1) query with the same filters is then passed to
 * GetClaimsCountAsync to fill TotalCount. In every read method, a CosmosException with NotFound
 * status becomes null, and all other errors propagate.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.Misc;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Projects
{
    /// <summary>
    /// Each instance holds one container handle, taken at construction, and every method goes
    /// through it.
    /// </summary>
    public class CosmosCreditClaimContainerService : ICosmosCreditClaimContainerService
    {
        private readonly Container? container = null;

        public CosmosCreditClaimContainerService(CosmosClient dbClient, string databaseName)
        {
            // GetContainer only builds a reference and does not contact the service. A missing
            // database or container therefore shows up on the first operation, where the read
            // methods turn its NotFound into null.
            container = dbClient.GetContainer(databaseName, "CreditClaim");
        }

        public async Task<CreditClaim?> CreateAsync(CreditClaim creditClaim)
        {
            try
            {
                creditClaim.SetTrim();
                // IsActive is forced to true on every create because the listing queries filter on
                // claim.isActive = true; an inactive claim would never appear in them.
                creditClaim.IsActive = true;
                // ProjectPeriodId is the partition key, so GetCreditClaimAsync must later be given
                // the same value. Creating a claim with an id that already exists in that
                // partition fails with a conflict, and the catch below rethrows it unchanged.
                return (await container.CreateItemAsync<CreditClaim>(creditClaim, new PartitionKey(creditClaim.ProjectPeriodId))).Resource;
            }
            catch
            {

                throw;
            }
        }

        public async Task<CreditClaim?> EditAsync(CreditClaim creditClaim)
        {
            creditClaim.SetTrim();
            // Every edit refreshes UpdatedAt to the current UTC time through the ToUnixTimestamp
            // extension; all other fields are stored as the caller sent them.
            creditClaim.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
            // Replace requires the document to exist under this id and partition key. This method
            // has no catch, so a NotFound CosmosException reaches the caller instead of becoming
            // null.
            return (await container.ReplaceItemAsync<CreditClaim>(creditClaim, creditClaim.Id, new PartitionKey(creditClaim.ProjectPeriodId))).Resource;
        }

        /// <summary>
        /// Lists active claims whose vcruClaim is pending and assigned to the verifier auditorId,
        /// newest first, one page at a time.
        /// </summary>
        public async Task<Paginate<CreditClaim>?> GetVCRUCreditClaimsAsync(int page, int pageSize, string auditorId, List<IQueryParameter> queryParameters)
        {
            try
            {
                var queryBuilder = new StringBuilder("SELECT * FROM CreditClaim as claim WHERE claim.isActive = @isActive AND claim.vcruClaim.status = @status AND claim.vcruClaim.verifier.id = @id ");
                foreach (var queryParameter in queryParameters)
                {
                    // Each IQueryParameter supplies its clause text here and its named values
                    // later, so the names used in the text must match the keys that GetParameters
                    // returns.
                    queryBuilder.Append(" AND ").Append(queryParameter.GetQuery());
                }

                // The page number is zero-based: page 2 with pageSize 10 gives OFFSET 20 LIMIT 10,
                // which is the 21st to 30th newest claims. Both numbers are concatenated into the
                // query text, not bound as parameters.
                var offset = page * pageSize;
                queryBuilder.Append(" ORDER BY claim.createdAt DESC OFFSET " + offset + " LIMIT " + pageSize);
                var queryDefinition = new QueryDefinition(queryBuilder.ToString())
                                        .WithParameter("@id", auditorId)
                                        .WithParameter("@status", "pending")
                                        .WithParameter("@isActive", true);
                foreach (var queryParameter in queryParameters)
                {
                    foreach (var parameter in queryParameter.GetParameters())
                    {
                        // These values are bound after the fixed @id, @status and @isActive
                        // parameters, all on the same QueryDefinition.
                        queryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }

                var query = container.GetItemQueryIterator<CreditClaim>(queryDefinition);
                var results = new List<CreditClaim>();
                // OFFSET and LIMIT cap how many items come back, but the SDK may still split them
                // across several response pages, so every page is read.
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();
                    results.AddRange(response.ToList());
                }

                // The total counts the page query's matches without its ordering and paging.
                var countQueryBuilder = queryBuilder.Replace("SELECT * ", "SELECT VALUE COUNT(1) ").Replace(" ORDER BY claim.createdAt DESC OFFSET " + offset + " LIMIT " + pageSize, "");
                // The Replace calls above edit queryBuilder in place. That is harmless only
                // because the page query text was already copied into queryDefinition. The removed
                // clause must match the appended text exactly, or it stays in the count query.
                var countQueryDefinition = new QueryDefinition(countQueryBuilder.ToString());
                // Copying every parameter bound on the page query, both the fixed ones and those
                // from queryParameters, makes every name in the count text resolve.
                foreach (var parameter in queryDefinition.GetQueryParameters())
                {
                    countQueryDefinition.WithParameter(parameter.Name, parameter.Value);
                }

                // TotalCount comes from a second round trip made after the page was read, so a
                // write between the two calls can make the count and Data disagree.
                return new Paginate<CreditClaim>
                {
                    Data = results,
                    TotalCount = await GetClaimsCountAsync(countQueryDefinition)
                };
            }
            catch (CosmosException ex)
            {
                // Handle any exceptions
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    // A NotFound from either query, such as one caused by a missing container,
                    // returns null rather than an empty page.
                    return null;
                }
                throw;
            }
        }

        /// <summary>
        /// Works like the VCRU listing, but filters on fcruClaim.validator and accepts either of
        /// two statuses.
        /// </summary>
        public async Task<Paginate<CreditClaim>?> GetFCRUCreditClaimsAsync(int page, int pageSize, string auditorId, List<IQueryParameter> queryParameters)
        {
            try
            {
                var queryBuilder = new StringBuilder("SELECT * FROM CreditClaim as claim WHERE claim.isActive = @isActive AND claim.fcruClaim.validator.id = @id ");
                var statuses = new List<string>
                {
                    "pending",
                    "pendingValidation"
                };
                // Add "IN" condition for status parameter
                if (statuses.Any())
                {
                    queryBuilder.Append(" AND claim.fcruClaim.status IN (");
                    // With the two statuses this clause reads "AND claim.fcruClaim.status IN
                    // (@status0, @status1) ". The names follow list positions, matching the loop
                    // below that binds them.
                    queryBuilder.Append(string.Join(", ", statuses.Select((status, index) => $"@status{index}")));
                    queryBuilder.Append(") ");
                }
                foreach (var queryParameter in queryParameters)
                {
                    queryBuilder.Append(" AND ").Append(queryParameter.GetQuery());
                }

                var offset = page * pageSize;
                // This clause has no leading space; it relies on the text before it ending in one.
                // The count Replace below removes exactly this string.
                queryBuilder.Append("ORDER BY claim.createdAt DESC OFFSET " + offset + " LIMIT " + pageSize);
                var queryDefinition = new QueryDefinition(queryBuilder.ToString())
                        .WithParameter("@id", auditorId)
                        .WithParameter("@isActive", true);
                // Add each status as a separate parameter
                for (int i = 0; i < statuses.Count; i++)
                {
                    // @status0 is bound to "pending" and @status1 to "pendingValidation", in list
                    // order.
                    queryDefinition.WithParameter($"@status{i}", statuses[i]);
                }
                foreach (var queryParameter in queryParameters)
                {
                    foreach (var parameter in queryParameter.GetParameters())
                    {
                        queryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }

                var query = container.GetItemQueryIterator<CreditClaim>(queryDefinition);
                var results = new List<CreditClaim>();
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();
                    results.AddRange(response.ToList());
                }

                // As with the VCRU total, the page query is counted without ordering and paging.
                var countQueryBuilder = queryBuilder.Replace("SELECT * ", "SELECT VALUE COUNT(1) ").Replace("ORDER BY claim.createdAt DESC OFFSET " + offset + " LIMIT " + pageSize, "");
                // Here too the edited builder is only read after queryDefinition has taken its own
                // copy of the page text.
                var countQueryDefinition = new QueryDefinition(countQueryBuilder.ToString());
                foreach (var parameter in queryDefinition.GetQueryParameters())
                {
                    countQueryDefinition.WithParameter(parameter.Name, parameter.Value);
                }

                return new Paginate<CreditClaim>
                {
                    Data = results,
                    TotalCount = await GetClaimsCountAsync(countQueryDefinition)
                };
            }
            catch (CosmosException ex)
            {
                // Handle any exceptions
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }

        /// <summary>
        /// Lists active claims that match the caller's filters, across all partitions. Only OFFSET
        /// and LIMIT are applied, with no ORDER BY, and page is zero-based as in the other
        /// listings.
        /// </summary>
        public async Task<Paginate<CreditClaim>?> GetCreditClaimsAsync(int page, int pageSize, List<IQueryParameter> queryParameters)
        {
            try
            {
                var queryBuilder = new StringBuilder("SELECT * FROM CreditClaim as claim WHERE claim.isActive = @isActive ");
                for (int i = 0; i < queryParameters.Count; i++)
                {
                    queryBuilder.Append(" AND ").Append(queryParameters[i].GetQuery());
                }

                var offset = page * pageSize;
                // Example: page 0 with pageSize 25 appends " OFFSET 0 LIMIT 25".
                queryBuilder.Append(" OFFSET " + offset + " LIMIT " + pageSize);
                var queryDefinition = new QueryDefinition(queryBuilder.ToString())
                        .WithParameter("@isActive", true);

                foreach (var queryParameter in queryParameters)
                {
                    foreach (var parameter in queryParameter.GetParameters())
                    {
                        queryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }

                var query = container.GetItemQueryIterator<CreditClaim>(queryDefinition);
                var results = new List<CreditClaim>();
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();
                    results.AddRange(response.ToList());
                }

                // As in the per-auditor totals, this count applies the same filters as the page
                // query, so TotalCount matches what paging can reach.
                var countQueryBuilder = new StringBuilder("SELECT VALUE COUNT(1) FROM CreditClaim as claim WHERE claim.isActive = @isActive");
                // This count text is built fresh instead of edited, with the clauses appended in
                // the same order as in the page query.
                for (int i = 0; i < queryParameters.Count; i++)
                {
                    countQueryBuilder.Append(" AND ").Append(queryParameters[i].GetQuery());
                }

                // The count query gets its own bindings, @isActive plus every value from
                // queryParameters.
                var countQueryDefinition = new QueryDefinition(countQueryBuilder.ToString())
                    .WithParameter("@isActive", true);

                foreach (var queryParameter in queryParameters)
                {
                    foreach (var parameter in queryParameter.GetParameters())
                    {
                        countQueryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }

                return new Paginate<CreditClaim>
                {
                    Data = results,
                    TotalCount = await GetClaimsCountAsync(countQueryDefinition)
                };
            }
            catch (CosmosException ex)
            {
                // Handle any exceptions
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }

        /// <summary>
        /// A point read by id within the ProjectPeriodId partition; an absent claim surfaces as
        /// NotFound, which is returned as null.
        /// </summary>
        public async Task<CreditClaim?> GetCreditClaimAsync(string id, string projectPeriodId)
        {
            try
            {
                return (await container.ReadItemAsync<CreditClaim>(id, new PartitionKey(projectPeriodId))).Resource;
            }
            catch (CosmosException ex)
            {
                // Handle any exceptions
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }

        /// <summary>
        /// Without a partition key, this query fans out across all partitions to find the id.
        /// </summary>
        public async Task<CreditClaim?> GetCreditClaimByIdAsync(string id)
        {
            try
            {
                var queryBuilder = new StringBuilder("SELECT * FROM CreditClaim as claim WHERE claim.id = @id");

                var queryDefinition = new QueryDefinition(queryBuilder.ToString())
                        .WithParameter("@id", id);

                var query = container.GetItemQueryIterator<CreditClaim>(queryDefinition);

                // The result starts as a blank claim, which is returned as is if the iterator
                // yields no page. Once a page is read, FirstOrDefault overwrites it, with null
                // when nothing matched.
                var result = new CreditClaim();
                while (query.HasMoreResults)
                {
                    // The first item of the first page holding a match is the result.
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

        /// <summary>
        /// Matches on the claim's projectPeriodId partition key and returns one claim chosen as in
        /// the lookup by id.
        /// </summary>
        public async Task<CreditClaim?> GetCreditClaimByProjectPeriodAsync(string projectPeriodId)
        {
            try
            {
                var queryBuilder = new StringBuilder("SELECT * FROM CreditClaim as claim WHERE claim.projectPeriodId = @id");

                var queryDefinition = new QueryDefinition(queryBuilder.ToString())
                        .WithParameter("@id", projectPeriodId);

                var query = container.GetItemQueryIterator<CreditClaim>(queryDefinition);

                // Same default as in the lookup by id: a blank claim is returned only when no page
                // is read at all.
                var result = new CreditClaim();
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

        /// <summary>
        /// Returns every claim in the period, in the order the service yields them, collected from
        /// all response pages.
        /// </summary>
        public async Task<List<CreditClaim>> GetCreditClaimsByProjectPeriodAsync(string projectPeriodId)
        {
            try
            {
                var queryBuilder = new StringBuilder("SELECT * FROM CreditClaim as claim WHERE claim.projectPeriodId = @id");

                var queryDefinition = new QueryDefinition(queryBuilder.ToString())
                        .WithParameter("@id", projectPeriodId);

                var query = container.GetItemQueryIterator<CreditClaim>(queryDefinition);

                var result = new List<CreditClaim>();
                while (query.HasMoreResults)
                {
                    result.AddRange((await query.ReadNextAsync()).ToList());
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


        /// <summary>
        /// Runs a SELECT VALUE COUNT(1) query and returns one number from it.
        /// </summary>
        private async Task<int> GetClaimsCountAsync(QueryDefinition queryDefinition)
        {
            var query = container.GetItemQueryIterator<int>(queryDefinition);
            var count = 0;
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                // Each page overwrites count, so the value from the last page read is returned.
                // FirstOrDefault gives 0 for an empty page, and count stays 0 if no page is read.
                count = response.Resource.FirstOrDefault();
            }
            return count;
        }
    }
}
