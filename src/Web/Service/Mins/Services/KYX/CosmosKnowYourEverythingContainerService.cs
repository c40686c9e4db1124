using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Models.KYX;
using Microsoft.Azure.Cosmos;
using System.Net;

namespace Zaldetor.Web.Service.Mins.Services.KYX
{
    /// <summary>
    /// Reads and writes KnowYourEverything records in the "KnowYourEverything" container, where each
    /// document's id is also its partition key.
    /// </summary>
    public class CosmosKnowYourEverythingContainerService : ICosmosKnowYourEverythingContainerService
    {
        private readonly Container container;

        public CosmosKnowYourEverythingContainerService(CosmosClient dbClient, string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "KnowYourEverything");
        }

        /// <summary>
        /// Trims the fields first, then stores the record under its own id as the partition key; an
        /// existing id makes the create fail. A NotFound answer returns null.
        /// </summary>
        public async Task<KnowYourEverything?> CreateKnowYourEverythingAsync(KnowYourEverything knowYourEverything)
        {
            knowYourEverything.SetTrim();

            try
            {
                var response = await container.CreateItemAsync(knowYourEverything, new PartitionKey(knowYourEverything.Id));
                return response.Resource;
            }
            catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when no record has this id; any other Cosmos failure is rethrown.
        /// </summary>
        public async Task<KnowYourEverything?> GetKnowYourEverythingAsync(string id)
        {
            try
            {
                var response = await container.ReadItemAsync<KnowYourEverything>(id, new PartitionKey(id));
                return response.Resource;
            }
            catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
        }

        /// <summary>
        /// Trims the fields, then replaces the whole stored record, so fields left unset on the input
        /// are overwritten. Returns null when no record has this id.
        /// </summary>
        public async Task<KnowYourEverything?> EditKnowYourEverythingAsync(KnowYourEverything knowYourEverything)
        {
            knowYourEverything.SetTrim();

            try
            {
                var response = await container.ReplaceItemAsync(knowYourEverything, knowYourEverything.Id, new PartitionKey(knowYourEverything.Id));
                return response.Resource;
            }
            catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
        }
    }
}
