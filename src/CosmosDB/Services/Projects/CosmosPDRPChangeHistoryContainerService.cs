/*
 * Stores, replaces, deletes and lists PDRP change records in the PDRPChangeRecord Cosmos DB
 * container, using each record's ProjectPeriodId as its partition key. Create and edit stamp
 * RecordedAt with the current UTC time as a Unix timestamp before writing, then return the record
 * as stored. Delete reports success as a boolean instead of throwing, while create and edit let
 * failures reach the caller. Listing gathers every record of one project period by paging through
 * a parameterized query.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Projects.PDRP;
using Microsoft.Azure.Cosmos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public class CosmosPDRPChangeHistoryContainerService : ICosmosPDRPChangeHistoryContainerService
    {
        /// <summary>
        /// Set once in the constructor and shared by every method.
        /// </summary>
        private readonly Container container;

        public CosmosPDRPChangeHistoryContainerService(CosmosClient dbClient,
            string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "PDRPChangeRecord");
        }

        public async Task<PDRPChangeRecord> CreateAsync(PDRPChangeRecord pdrpChangeRecord)
        {
            try
            {
                // Set before the write so both the stored item and the returned record carry it;
                // any caller-supplied value is overwritten.
                pdrpChangeRecord.RecordedAt = DateTime.UtcNow.ToUnixTimestamp();
                var response = await container.CreateItemAsync(pdrpChangeRecord, new PartitionKey(pdrpChangeRecord.ProjectPeriodId));
                return response.Resource;
            }
            catch
            {
                // Any failure, including a duplicate id, reaches the caller as an exception.
                throw;
            }
        }

        public async Task<bool> DeleteAsync(string id, string projectPeriodId)
        {
            try
            {
                var response = await container.DeleteItemAsync<PDRPChangeRecord>(id, new PartitionKey(projectPeriodId));
                // Only a 204 NoContent response counts as success; any exception, such as for an
                // item that does not exist, is logged and turns into false.
                return response.StatusCode == HttpStatusCode.NoContent;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        public async Task<PDRPChangeRecord> EditAsync(PDRPChangeRecord pdrpChangeRecord)
        {
            pdrpChangeRecord.RecordedAt = DateTime.UtcNow.ToUnixTimestamp();
            // As in create and unlike delete, failures here propagate to the caller, and the item
            // must already exist under this id and ProjectPeriodId partition.
            var response = await container.ReplaceItemAsync(pdrpChangeRecord, pdrpChangeRecord.Id, new PartitionKey(pdrpChangeRecord.ProjectPeriodId));
            return response.Resource;
        }

        public async Task<List<PDRPChangeRecord>> GetAllByProjectPeriodAsync(string projectPeriodId)
        {
            // The project period id is bound as a query parameter rather than spliced into the SQL
            // text.
            var query = container.GetItemQueryIterator<PDRPChangeRecord>(
                new QueryDefinition(@"SELECT * FROM PDRPChangeRecord WHERE PDRPChangeRecord.projectPeriodId = @projectPeriodId"
                ).WithParameter("@projectPeriodId", projectPeriodId));

            var results = new List<PDRPChangeRecord>();

            // Reads page by page until the iterator is exhausted; a period with no records yields
            // an empty list, not null.
            while (query.HasMoreResults)
            {
                var result = await query.ReadNextAsync();
                results.AddRange(result.ToList());
            }
            return results;
        }
    }
}
