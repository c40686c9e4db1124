/*
 * Reads, counts, creates and edits buyer interest application documents in the
 * "BuyerInterestApplication" Cosmos container, where each document's partition key is its own id.
 * Filtered listing builds SQL text from IQueryParameter fragments joined with AND and binds each
 * fragment's named parameters. It then runs a second COUNT query over the same filter to fill the
 * page's total. Every query drains its iterator page by page before returning, and writes trim the
 * document and stamp Unix timestamps first.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.Misc;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Projects
{
    /// <inheritdoc />
    public class CosmosBuyerInterestApplicationContainerService : ICosmosBuyerInterestApplicationContainerService
    {
        private readonly Container container;
        /// <summary>
        /// GetContainer only builds a reference, so nothing here checks that the database or
        /// container exists.
        /// </summary>
        public CosmosBuyerInterestApplicationContainerService(CosmosClient dbClient, string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "BuyerInterestApplication");
        }

        ///<inheritdoc />
        public async Task<List<BuyerInterestApplication>> GetAllBuyerInterestApplicationAsync()
        {
            // This is an unfiltered scan, and every page is collected into one list, so the result
            // holds the whole container.
            var query = container.GetItemQueryIterator<BuyerInterestApplication>(new QueryDefinition("SELECT * FROM BuyerInterestApplication"));
            var results = new List<BuyerInterestApplication>();
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                results.AddRange(response.ToList());
            }
            return results;
        }

        ///<inheritdoc />
        public async Task<Paginate<BuyerInterestApplication>> GetAllBuyerInterestApplicationAsync(List<IQueryParameter> queryParameters, int page, int pageSize)
        {
            // The count query below rewrites this exact prefix text, and each fragment from
            // GetQuery is placed after it.
            var queryString = new StringBuilder("SELECT * FROM BuyerInterestApplication as buyer");
            // With no parameters, no WHERE clause is written. The first fragment follows WHERE and
            // each later one is prefixed with AND.
            if (queryParameters.Count > 0)
            {
                queryString.Append(" WHERE ").Append(queryParameters[0].GetQuery());
                for (int i = 1; i < queryParameters.Count; i++)
                {
                    queryString.Append(" AND ").Append(queryParameters[i].GetQuery());
                }
            }
            // Page is zero-based: page 2 with pageSize 10 gives OFFSET 20 LIMIT 10, which is the
            // 21st to 30th items ordered by updatedAt descending.
            var offset = page * pageSize;
            queryString.Append(" ORDER BY buyer.updatedAt DESC OFFSET " + offset + " LIMIT " + pageSize);
            var queryDefinition = new QueryDefinition(queryString.ToString());
            // Values are bound by name rather than written into the SQL text.
            foreach (var queryParameter in queryParameters)
            {
                foreach (var parameter in queryParameter.GetParameters())
                {
                    queryDefinition.WithParameter(parameter.Key, parameter.Value);
                }
            }
            var query = container.GetItemQueryIterator<BuyerInterestApplication>(queryDefinition);
            var results = new List<BuyerInterestApplication>();
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                results.AddRange(response.ToList());
            }
            // TotalCount starts at 0 and is set from the separate count query, not from the size
            // of this page.
            var paginateBiafs = new Paginate<BuyerInterestApplication>()
            {
                Data = results,
                TotalCount = 0
            };
            // Reusing the builder keeps the WHERE clause identical. The SELECT becomes a scalar
            // count, and the ORDER BY/OFFSET/LIMIT tail is removed only because it matches the
            // appended text character for character.
            queryString.Replace("SELECT * FROM BuyerInterestApplication as buyer", "SELECT VALUE COUNT(1) FROM BuyerInterestApplication as buyer");
            queryString.Replace(" ORDER BY buyer.updatedAt DESC OFFSET " + offset + " LIMIT " + pageSize, string.Empty);
            // The count needs a new definition, so every parameter is bound again for it.
            queryDefinition = new QueryDefinition(queryString.ToString());
            foreach (var queryParameter in queryParameters)
            {
                foreach (var parameter in queryParameter.GetParameters())
                {
                    queryDefinition.WithParameter(parameter.Key, parameter.Value);
                }
            }
            paginateBiafs.TotalCount = await GetBIAFCountAsync(queryDefinition);
            return paginateBiafs;
        }

        private async Task<int> GetBIAFCountAsync(QueryDefinition queryDefinition)
        {
            // Each page yields a scalar, and the value from the last page read is kept. If no page
            // has a value, the result is 0.
            var query = container.GetItemQueryIterator<int>(queryDefinition);
            var totalCount = 0;
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                totalCount = response.Resource.FirstOrDefault();
            }
            return totalCount;
        }

        ///<inheritdoc />
        public async Task<BuyerInterestApplication> GetBuyerInterestApplicationAsync(string id)
        {
            try
            {
                // The id doubles as the partition key, matching how
                // CreateBuyerInterestApplicationAsync writes documents.
                return (await container.ReadItemAsync<BuyerInterestApplication>(id, new PartitionKey(id))).Resource;
            }
            catch (CosmosException ce)
            {
                // Only a missing document maps to null. Any other Cosmos failure goes up to the
                // caller.
                if (ce.StatusCode == HttpStatusCode.NotFound)
                    return null; // not found (not an error)
                throw ce;
            }
        }

        ///<inheritdoc />
        public async Task<BuyerInterestApplication> GetBuyerInterestApplicationByBuyerIdAsync(string buyerId)
        {
            // If several documents have this buyer, only the first one returned is kept. If none
            // match, the result is null.
            var query = container.GetItemQueryIterator<BuyerInterestApplication>(new QueryDefinition("SELECT * FROM BuyerInterestApplication b WHERE b.buyer = @buyerId").WithParameter("@buyerId", buyerId));
            var results = new List<BuyerInterestApplication>();
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                results.AddRange(response.ToList());
            }
            return results.FirstOrDefault();
        }

        ///<inheritdoc />
        public async Task<BuyerInterestApplication> CreateBuyerInterestApplicationAsync(BuyerInterestApplication interest)
        {
            interest.SetTrim();
            // Any caller-supplied status is overwritten, so new applications start pending.
            interest.Status = BuyerInterestApplication.Statuses.Pending;
            // A null or empty buyer is stored as an empty string.
            interest.Buyer = string.IsNullOrEmpty(interest.Buyer) ? string.Empty: interest.Buyer;
            interest.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
            interest.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
            // CreateItemAsync fails with a conflict if a document with this id already exists in
            // its partition.
            return (await container.CreateItemAsync(interest, new PartitionKey(interest.Id))).Resource;
        }

        ///<inheritdoc />
        public async Task<BuyerInterestApplication> EditBuyerInterestApplicationAsync(BuyerInterestApplication interest)
        {
            interest.SetTrim();
            // CreatedAt and Status stay as the caller sends them, because the whole document
            // replaces the stored one.
            interest.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
            // Replace needs an existing document with this id; a missing one raises a NotFound
            // error instead of creating it.
            return (await container.ReplaceItemAsync(interest, interest.Id, new PartitionKey(interest.Id))).Resource;
        }


        ///<inheritdoc />
        public async Task<int> GetCountAsync(List<IQueryParameter> queryParameters)
        {
            // Unlike the paged listing, this count always limits itself to active documents. Every
            // caller fragment is appended with AND, so an empty list counts all active documents.
            var queryString = new StringBuilder("SELECT VALUE COUNT(1) FROM BuyerInterestApplication as buyer WHERE buyer.isActive = @isActive");
            foreach (var queryParameter in queryParameters)
            {
                queryString.Append(" AND ").Append(queryParameter.GetQuery());
            }

            var queryDefinition = new QueryDefinition(queryString.ToString()).WithParameter("@isActive", true);
            foreach (var queryParameter in queryParameters)
            {
                foreach (var parameter in queryParameter.GetParameters())
                {
                    queryDefinition.WithParameter(parameter.Key, parameter.Value);
                }
            }
            var query = container.GetItemQueryIterator<int>(queryDefinition);
            var totalCount = 0;
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                // The last page's value is kept, as in GetBIAFCountAsync.
                totalCount = response.Resource.FirstOrDefault();
            }
            return totalCount;
        }
    }
}
