/*
 * Reads and writes auditor communication documents in the AuditorCommunication container of the
 * given database. List queries select by claim, auditor or program manager id and drain every page
 * of the iterator into one list. A paged variant adds OFFSET/LIMIT and runs a second count query
 * for the total. A single read can narrow a document's messages to one message. Create and edit
 * call SetTrim, stamp Unix timestamps and write with the claim id as the partition key; delete
 * reads the document first so it can return it, or null when absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Model.Misc;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.CreditClaims.Communication
{
    /// <summary>
    /// Holds one Container handle, resolved in the constructor and shared by every method; no other
    /// state is kept between calls.
    /// </summary>
    public class CosmosAuditorCommunicationContainerService : ICosmosAuditorCommunicationContainerService
    {
        private readonly Container container;

        public CosmosAuditorCommunicationContainerService(
             CosmosClient dbClient,
             string databaseName)
        {
            // GetContainer only builds a reference without contacting the service, so a missing
            // container shows up on the first real operation.
            container = dbClient.GetContainer(databaseName, "AuditorCommunication");
        }

        public async Task<List<AuditorCommunication>> GetCommunicationsAsync(string claimId, bool includeDrafts = true)
        {
            // The claim id goes in as a query parameter rather than being concatenated into the
            // SQL text.
            StringBuilder queryBuilder = new StringBuilder("SELECT * FROM AuditorCommunication WHERE AuditorCommunication.claim.id = @claimId");

            // When includeDrafts is true no draft filter is added, so drafts and sent items both
            // come back. When it is false, drafts are excluded.
            if (!includeDrafts)
            {
                queryBuilder.Append(" and AuditorCommunication.isDraft = false");
            }

            var queryDefinition = new QueryDefinition(queryBuilder.ToString()).WithParameter("@claimId", claimId);
            var query = container.GetItemQueryIterator<AuditorCommunication>(queryDefinition);
            List<AuditorCommunication> results = new List<AuditorCommunication>();
            try
            {
                // The loop drains every page the iterator yields, so the whole match set is loaded
                // into memory.
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();

                    // Sorting is applied to each page as it arrives, newest CreatedAt first, and
                    // the pages are appended in the order they are read.
                    var orderedResponse = response.OrderByDescending(o => o.CreatedAt);

                    results.AddRange(orderedResponse.ToList());
                }
            }
            catch 
            {
                // The bare rethrow passes the exception on with its original stack trace.
                throw;
            }

            return results;
        }

        /// <summary>
        /// A call with a single string argument binds to this auditor overload, because C# prefers
        /// the candidate with no omitted optional parameters, so the claim-based overload is
        /// reached only when includeDrafts is passed explicitly.
        /// </summary>
        public async Task<List<AuditorCommunication>> GetCommunicationsAsync(string auditorId)
        {
            StringBuilder queryBuilder = new StringBuilder("SELECT * FROM AuditorCommunication WHERE AuditorCommunication.auditor.id = @auditorId");

            var queryDefinition = new QueryDefinition(queryBuilder.ToString()).WithParameter("@auditorId", auditorId);
            var query = container.GetItemQueryIterator<AuditorCommunication>(queryDefinition);
            List<AuditorCommunication> results = new List<AuditorCommunication>();
            try
            {
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();

                    var orderedResponse = response.OrderByDescending(o => o.CreatedAt);

                    results.AddRange(orderedResponse.ToList());
                }
            }
            catch
            {
                throw;
            }

            return results;
        }

        /// <summary>
        /// Drafts are not filtered here, so they come back along with sent items.
        /// </summary>
        public async Task<List<AuditorCommunication>> GetCommunicationsByPMAsync(string programManagerId)
        {
            StringBuilder queryBuilder = new StringBuilder("SELECT * FROM AuditorCommunication WHERE AuditorCommunication.programManager.id = @programManagerId");

            var queryDefinition = new QueryDefinition(queryBuilder.ToString()).WithParameter("@programManagerId", programManagerId);
            var query = container.GetItemQueryIterator<AuditorCommunication>(queryDefinition);
            List<AuditorCommunication> results = new List<AuditorCommunication>();
            try
            {
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();

                    var orderedResponse = response.OrderByDescending(o => o.CreatedAt);

                    results.AddRange(orderedResponse.ToList());
                }
            }
            catch
            {
                throw;
            }

            return results;
        }

        /// <summary>
        /// Pages are zero-based: page 0 returns the first pageSize items.
        /// </summary>
        public async Task<Paginate<AuditorCommunication>> GetCommunicationsAsync(int page, int pageSize, string claimId, bool includeDrafts = true)
        {
            try
            {
                StringBuilder queryBuilder = new StringBuilder("SELECT * FROM AuditorCommunication WHERE AuditorCommunication.claim.id = @claimId");
                if (!includeDrafts)
                {
                    queryBuilder.Append(" and AuditorCommunication.isDraft = false");
                }

                // For example, page 2 with pageSize 10 gives OFFSET 20 LIMIT 10, skipping the
                // first twenty matches.
                int offset = page * pageSize;
                queryBuilder.Append(" OFFSET " + offset + " LIMIT " + pageSize);

                var queryDefinition = new QueryDefinition(queryBuilder.ToString()).WithParameter("@claimId", claimId);
                var query = container.GetItemQueryIterator<AuditorCommunication>(queryDefinition);
                List<AuditorCommunication> results = new List<AuditorCommunication>();
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();

                    // Unlike the list methods, these results are not re-sorted; they keep the
                    // order the query returns, which has no ORDER BY clause.
                    results.AddRange(response.ToList());
                }

                // The total counts the page query's matches, under the same draft condition,
                // without its paging.
                QueryDefinition queryCountDefinition = new QueryDefinition(queryBuilder.Replace("SELECT * ", "SELECT VALUE COUNT(1) ").Replace(" OFFSET " + offset + " LIMIT " + pageSize, "").ToString()).WithParameter("@claimId", claimId);
                // Fetching the page and fetching the count are two separate queries, run one after
                // the other.
                return new Paginate<AuditorCommunication> { Data = results, TotalCount = await GetAuditorCommunicationsCountAsync(queryCountDefinition) };
            }
            catch (CosmosException e)
            {
                // A 404 from Cosmos yields null instead of an empty page; any other Cosmos error
                // is rethrown.
                if (e.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                else
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Returns the number produced by a COUNT query, or 0 when the query yields no value.
        /// </summary>
        private async Task<int> GetAuditorCommunicationsCountAsync(QueryDefinition queryDefinition)
        {
            var query = container.GetItemQueryIterator<int>(queryDefinition);
            int count = 0;

            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                // A VALUE COUNT(1) query yields a single number, so FirstOrDefault takes it, and
                // an empty page leaves the int default of 0.
                count = response.Resource.FirstOrDefault();
            }

            return count;
        }

        public async Task<AuditorCommunication> GetCommunicationAsync(string claimId, string communicationId, string messageId = null)
        {
            StringBuilder queryBuilder = new StringBuilder("SELECT * FROM AuditorCommunication WHERE AuditorCommunication.claim.id = @claimId and AuditorCommunication.id = @communicationId");

            var queryDefinition = new QueryDefinition(queryBuilder.ToString()).WithParameter("@claimId", claimId).WithParameter("@communicationId", communicationId).WithParameter("@messageId", messageId);
            var query = container.GetItemQueryIterator<AuditorCommunication>(queryDefinition);
            AuditorCommunication result = new AuditorCommunication();
            try
            {
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();

                    // Takes the newest match on a page and stops at the first page that has one.
                    result = response.OrderByDescending(o => o.CreatedAt).FirstOrDefault();
                    if (result != null)
                    {
                        break;
                    }
                }

                // No match returns null; a query failure is rethrown to the caller.
                if(result is null)
                {
                    return null;
                }
            }
            catch
            {
                throw;
            }

            // When a message id is given, the returned document is trimmed to just that message.
            if (!string.IsNullOrEmpty(messageId))
            {
                var message = result.Messages.FirstOrDefault(x => x.Id == messageId);
                if (message != null)
                {
                    result.Messages = new List<Message>() { message };
                }
                else
                {
                    // An unknown message id still returns the document, but with an empty message
                    // list.
                    result.Messages = new List<Message>();
                }
            }

            return result;
        }

        public async Task<AuditorCommunication> CreateAsync(AuditorCommunication communication)
        {
            try
            {
                communication.SetTrim();
                // CreatedAt and UpdatedAt get the same value, so a new document shows no later
                // edit.
                communication.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
                communication.UpdatedAt = communication.CreatedAt;
                // Claim.Id is used as the partition key, the same value DeleteAsync and EditAsync
                // pass; a null Claim throws here, and the exception is logged and rethrown.
                return (await container.CreateItemAsync(communication, new PartitionKey(communication.Claim.Id))).Resource;
            }
            catch (Exception e)
            {
                // Errors are written to the console and rethrown to the caller.
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<AuditorCommunication> DeleteAsync(string id, string claimId)
        {
            try
            {
                // The preceding read lets the method return null for a missing item instead of
                // letting the delete fail, and hands the deleted document back to the caller.
                AuditorCommunication communication = await GetCommunicationAsync(claimId, id);

                if (communication == null)
                {
                    return null;
                }

                await container.DeleteItemAsync<AuditorCommunication>(id, new PartitionKey(claimId));
                return communication;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<AuditorCommunication> EditAsync(AuditorCommunication communication)
        {
            try
            {
                communication.SetTrim();
                communication.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
                // The whole document is replaced, so CreatedAt keeps whatever value the caller
                // supplies; only UpdatedAt is refreshed.
                return (await container.ReplaceItemAsync(communication, communication.Id, new PartitionKey(communication.Claim.Id))).Resource;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
