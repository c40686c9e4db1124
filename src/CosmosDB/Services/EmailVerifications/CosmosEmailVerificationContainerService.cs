/*
 * Stores email verification records in the EmailVerification container, each valid for one hour
 * from when it is created or edited. Create and edit write under the record's own PartitionId,
 * while get and delete look items up under the fixed partition key "poEmailValidation". Only
 * records whose PartitionId equals that literal can be read or deleted by id.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.EmailVerifications;
using Microsoft.Azure.Cosmos;
using System;
using System.Net;

namespace Zaldetor.CosmosDB.Services.EmailVerifications
{
    public class CosmosEmailVerificationContainerService : ICosmosEmailVerificationContainerService
    {
        private readonly Container container;

        public CosmosEmailVerificationContainerService(
             CosmosClient dbClient,
             string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "EmailVerification");
        }

        public async Task<string> CreateVerificationCodeAsync(EmailVerification emailVerification)
        {
            emailVerification.SetTrim();

            emailVerification.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
            // UtcNow is read twice, so ExpiredAt can land slightly more than an hour after
            // CreatedAt.
            emailVerification.ExpiredAt = DateTime.UtcNow.AddHours(1).ToUnixTimestamp();

            try
            {
                var item = await container.CreateItemAsync(emailVerification, new PartitionKey(emailVerification.PartitionId));
                return item.Resource.Id;
            }
            catch (CosmosException e)
            {
                // A Cosmos 404 yields null; other Cosmos errors are rethrown, and any other
                // exception type propagates unchanged.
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

        public async Task<string> EditEmailVerificationAsync(EmailVerification emailVerification)
        {
            emailVerification.SetTrim();

            // Editing resets both timestamps, which restarts the one-hour validity window; there
            // is no catch here, so any failure reaches the caller.
            emailVerification.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
            emailVerification.ExpiredAt = DateTime.UtcNow.AddHours(1).ToUnixTimestamp();
            
            var updated = await container.ReplaceItemAsync(emailVerification, emailVerification.Id, new PartitionKey(emailVerification.PartitionId));
            return updated.Resource.Id;
        }

        public async Task<EmailVerification> GetVerificationCodeAsync(string id)
        {
            try
            {
                var response = await container.ReadItemAsync<EmailVerification>(id, new PartitionKey("poEmailValidation"));
                // ItemResponse converts implicitly to the stored EmailVerification, so the method
                // returns the document itself.
                return response;
            }
            catch (CosmosException e)
            {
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

        public async Task<bool> DeleteAsync(string id)
        {
            try
            {
                // Returns true only for a 204 No Content response; any exception, including a
                // missing item, is written to the console and reported as false.
                return (await container.DeleteItemAsync<EmailVerification>(id, new PartitionKey("poEmailValidation"))).StatusCode == HttpStatusCode.NoContent;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }
    }
}
