/*
 * Reads and updates documents in the Notification container, using the recipient as the partition
 * key value for every point read and write. The list methods drain the query iterator page by page
 * and sort each page newest first before appending it. GetAllUnReadNotificationAsync builds a
 * parameterized filter for one recipient's unread items, and ReadAllNotificationAsync reuses it,
 * flips IsRead and writes each document back. EditNotificationAsync stamps Updated and replaces a
 * whole document.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query.Notifications;
using Zaldetor.Model.Notifications;
using Microsoft.Azure.Cosmos;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Notifications
{
    public class CosmosNotificationContainerService : ICosmosNotificationContainerService
    {
        private readonly Container container;

        public CosmosNotificationContainerService(CosmosClient dbClient, string databaseName)
        {
            this.container = dbClient.GetContainer(databaseName, "Notification");
        }

        public async Task<List<Notification>> GetAllNotificationAsync(string recipient)
        {
            var query = this.container.GetItemQueryIterator<Notification>(
                new QueryDefinition("SELECT * FROM Notification WHERE Notification.recipient = @recipient")
                .WithParameter("@recipient", recipient));

            var results = new List<Notification>();
            try {
                while (query.HasMoreResults)
                {
                    var response = await query.ReadNextAsync();
                    var notifications = response.OrderByDescending(o => o.Created).ToList();
                    results.AddRange(notifications);
                }
            } catch { throw; }

            return results;
        }

        /// <summary>
        /// Same per-page newest-first ordering as GetAllNotificationAsync; exceptions here, as
        /// there, propagate to the caller.
        /// </summary>
        public async Task<List<Notification>> GetAllUnReadNotificationAsync(string recipient)
        {
            // Both filters are joined with AND. Their GetQuery text is used as is, without the
            // empty-condition filtering that DBServiceHelper applies.
            List<Query.IQueryParameter> queryParameters = new() {
                new NotificationIsReadQueryParameter(false),
                new NotificationRecipientQueryParameter(recipient)
            };

            var queryString = new StringBuilder("SELECT * FROM Notification");
            //set the where string for query parameters
            if (queryParameters.Count > 0)
            {
                // The leading space is needed because the base text has no trailing space. The
                // result reads "SELECT * FROM Notification WHERE <is-read condition> AND
                // <recipient condition>".
                queryString.Append(" WHERE ").Append(queryParameters[0].GetQuery());
                for (int i = 1; i < queryParameters.Count; i++)
                {
                    queryString.Append(" AND ").Append(queryParameters[i].GetQuery());
                }
            }

            var queryDefinition = new QueryDefinition(queryString.ToString());
            //set parameters for query filter
            foreach (var queryParameter in queryParameters)
            {
                foreach (var param in queryParameter.GetParameters())
                {
                    queryDefinition.WithParameter(param.Key, param.Value);
                }
            }

            var iterator = this.container.GetItemQueryIterator<Notification>(queryDefinition);

            var results = new List<Notification>();
            while (iterator.HasMoreResults)
            {
                var response = await iterator.ReadNextAsync();
                var notifications = response.OrderByDescending(o => o.Created).ToList();
                results.AddRange(notifications);
            }

            return results;
        }

        /// <summary>
        /// Point read by id within the recipient's partition. A document with this id under another
        /// recipient also comes back as null. Only NotFound is turned into null; other Cosmos
        /// errors propagate.
        /// </summary>
        public async Task<Notification?> GetNotificationAsync(string id, string recipient)
        {
            try
            {
                var response = await this.container.ReadItemAsync<Notification>(id, new PartitionKey(recipient));

                return response.Resource;
            }
            catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
        }

        public async Task<Notification> EditNotificationAsync(Notification notification)
        {
            notification.SetTrim();

            // Overwrites any Updated value the caller set with the current UTC time as a Unix
            // timestamp.
            notification.Updated = DateTime.UtcNow.ToUnixTimestamp();
            // Replaces the whole document in the partition given by Recipient and throws a
            // CosmosException with NotFound if no such id exists there. Unlike the upsert in
            // ReadAllNotificationAsync, it never creates a document.
            var response = await this.container.ReplaceItemAsync<Notification>(notification, notification.Id, new PartitionKey(notification.Recipient));
            return response.Resource;
        }

        /// <summary>
        /// Marks all of a recipient's unread notifications as read. When none are unread, it makes
        /// no writes.
        /// </summary>
        public async Task ReadAllNotificationAsync(string recipient)
        {
            //get unread notifications
            var notifications = await this.GetAllUnReadNotificationAsync(recipient);
            //create tasks for each notification to update it async
            List<Task> tasks = new();
            if (notifications.Count > 0) {
                //define a lambda to update isRead to true
                notifications.ForEach(t => t.IsRead = true);
                //create a list of tasks for each unread notification to mark read.
                foreach (var notification in notifications) {
                    // The upserts run concurrently and independently. If one fails, Task.WhenAll
                    // throws that failure while other notifications may already be stored as read.
                    // An upsert also recreates a document deleted between the query and this
                    // write.
                    tasks.Add(this.container.UpsertItemAsync(notification, new PartitionKey(notification.Recipient)));
                }
                //wait till all notifications updated.
                await Task.WhenAll(tasks);
            }
        }
    }
}
