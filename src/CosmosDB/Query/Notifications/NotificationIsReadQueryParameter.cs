/*
 * Filters on Notification.isRead. The flag is bound as a boxed boolean rather than text, so it
 * compares against JSON true or false in a query aliased Notification.
 */
namespace Zaldetor.CosmosDB.Query.Notifications;

public class NotificationIsReadQueryParameter : IQueryParameter
{
    private readonly bool isRead;

    public NotificationIsReadQueryParameter(bool isRead)
    {
        this.isRead = isRead;
    }

    public Dictionary<string, object> GetParameters()
    {
        var queryParameters = new Dictionary<string, object>
        {
            { "@isRead", isRead }
        };
        return queryParameters;
    }

    public string GetQuery()
    {
        return "Notification.isRead = @isRead";
    }
}
