/*
 * Declares asynchronous notification reads for a recipient, either all or unread only, a single
 * fetch by id and recipient, an edit, and a bulk read-all update.
 */
using Zaldetor.Model.Notifications;

namespace Zaldetor.CosmosDB.Services.Notifications
{
    public interface ICosmosNotificationContainerService
    {
        Task<List<Notification>> GetAllNotificationAsync(string recipient);
        Task<List<Notification>> GetAllUnReadNotificationAsync(string recipient);
        Task<Notification> GetNotificationAsync(string id, string recipient);
        Task<Notification> EditNotificationAsync(Notification notification);
        Task ReadAllNotificationAsync(string recipient);
    }
}
