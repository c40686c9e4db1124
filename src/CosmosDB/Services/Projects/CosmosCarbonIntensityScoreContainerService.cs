/*
 * Stores and queries carbon intensity score documents in the "CarbonIntensityScore" container,
 * which is partitioned by pdrpId, so writes, reads and deletes need that value alongside the
 * document id. GetAsync matches a score on id, pdrpId and product together, and RemoveItemAsync
 * calls it to confirm a match before deleting. Creation fills a missing id and both timestamps,
 * while edits refresh UpdatedAt and replace the whole document. Paged listing runs one query for
 * the page and a separate COUNT query for the total.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Model.Misc;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Projects
{
    /// <inheritdoc />
    public class CosmosCarbonIntensityScoreContainerService : ICosmosCarbonIntensityScoreContainerService
    {
        private readonly Container container;

        public CosmosCarbonIntensityScoreContainerService(CosmosClient dbClient, string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "CarbonIntensityScore");
        }

        public async Task<CarbonIntensityScore?> CreateAsync(CarbonIntensityScore carbonIntensityScore)
        {
            // A caller-supplied id is kept; only a null or empty one gets a new GUID.
            if (string.IsNullOrEmpty(carbonIntensityScore.Id))
            {
                carbonIntensityScore.Id = Guid.NewGuid().ToString();
            }

            carbonIntensityScore.SetTrim();
            carbonIntensityScore.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
            // UpdatedAt copies CreatedAt, so a new document starts with equal timestamps.
            carbonIntensityScore.UpdatedAt = carbonIntensityScore.CreatedAt;
            // The partition key is PdrpId, not the id, so later reads, replaces and deletes must
            // pass the same pdrpId.
            return (await container.CreateItemAsync(carbonIntensityScore, new PartitionKey(carbonIntensityScore.PdrpId))).Resource;
        }

        public async Task<CarbonIntensityScore> GetAsync(string id, string pdrpId, string productName)
        {
            var query = container.GetItemQueryIterator<CarbonIntensityScore>(new QueryDefinition("SELECT * FROM CarbonIntensityScore WHERE CarbonIntensityScore.pdrpId = @partitionId and CarbonIntensityScore.id = @id and CarbonIntensityScore.product = @productName")
                .WithParameter("@partitionId", pdrpId)
                .WithParameter("@id", id)
                .WithParameter("@productName", productName));
            // If the query returns no pages, this empty instance is returned instead of null; if
            // no page holds a match, FirstOrDefault makes it null.
            var carbonIntensityScore = new CarbonIntensityScore();
            while (query.HasMoreResults)
            {
                // The first page holding a match decides the result.
                carbonIntensityScore = (await query.ReadNextAsync()).ToList().FirstOrDefault();
                if (carbonIntensityScore != null)
                    break;
            }

            return carbonIntensityScore;
        }

        public async Task<List<CarbonIntensityScore>> GetListAsync(string pdrpId)
        {
            // Returns every score of one pdrpId, most recently updated first, gathered from all
            // pages.
            var query = container.GetItemQueryIterator<CarbonIntensityScore>(new QueryDefinition("SELECT * FROM CarbonIntensityScore WHERE CarbonIntensityScore.pdrpId = @partitionId ORDER BY CarbonIntensityScore.updatedAt DESC").WithParameter("@partitionId", pdrpId));
            var results = new List<CarbonIntensityScore>();
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                results.AddRange(response.ToList());
            }
            return results;
        }

        public async Task<bool> RemoveItemAsync(string id, string pdrpId, string productName)
        {
            try
            {
                // This check also requires the product name to match, while the delete uses only
                // id and partition. A score stored under another product returns false and is not
                // deleted.
                if (await GetAsync(id, pdrpId, productName) == null)
                    return false;
                await container.DeleteItemAsync<CarbonIntensityScore>(id, new PartitionKey(pdrpId));
                return true;
            }
            catch (Exception e)
            {
                // Any failure, including a failed delete, is written to the console and reported
                // as false rather than thrown.
                Console.WriteLine(e);
                return false;
            }
        }

        public async Task<CarbonIntensityScore> EditAsync(CarbonIntensityScore carbonIntensityScore)
        {
            try
            {
                // UpdatedAt is set before trimming, and CreatedAt is kept from the incoming
                // document.
                carbonIntensityScore.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
                carbonIntensityScore.SetTrim();
                return (await container.ReplaceItemAsync(carbonIntensityScore, carbonIntensityScore.Id, new PartitionKey(carbonIntensityScore.PdrpId))).Resource;
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown unchanged.
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<Paginate<CarbonIntensityScore>> GetCISsAsync(int page, int pageSize, string pdrpId)
        {
            try
            {
                // Paging is zero-based: page 3 with pageSize 25 reads OFFSET 75 LIMIT 25. There is
                // no ORDER BY, so the query alone sets the order across pages.
                var queryString = new StringBuilder("SELECT * FROM CarbonIntensityScore WHERE CarbonIntensityScore.pdrpId = @pdrpId");
                var offset = page * pageSize;
                queryString.Append(" OFFSET " + offset + " LIMIT " + pageSize);
                var query = container.GetItemQueryIterator<CarbonIntensityScore>(new QueryDefinition(queryString.ToString())
                    .WithParameter("@pdrpId", pdrpId));

                var results = new List<CarbonIntensityScore>();
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();
                    results.AddRange(response.ToList());
                }
                // The count uses the same pdrpId filter without OFFSET/LIMIT, so TotalCount covers
                // every score of the pdrpId.
                var queryStringCount = new StringBuilder("SELECT VALUE COUNT(1) FROM CarbonIntensityScore WHERE CarbonIntensityScore.pdrpId = @pdrpId");
                var queryDefinition = new QueryDefinition(queryStringCount.ToString())
                    .WithParameter("@pdrpId", pdrpId);
                return new Paginate<CarbonIntensityScore>()
                {
                    Data = results,
                    TotalCount = await GetCarbonIntensityScoresCountAsync(queryDefinition)
                };
            }
            catch (CosmosException ce)
            {
                // A NotFound Cosmos error returns null in place of a page, and other errors go up
                // to the caller.
                if (ce.StatusCode == HttpStatusCode.NotFound)
                    return null;
                throw ce;
            }
        }

        private async Task<int> GetCarbonIntensityScoresCountAsync(QueryDefinition queryDefinition)
        {
            // The last page's scalar is kept, and the result is 0 when no page returns a value.
            var query = container.GetItemQueryIterator<int>(queryDefinition);
            var totalCount = 0;
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                totalCount = response.Resource.FirstOrDefault();
            }
            return totalCount;
        }
    }
}
