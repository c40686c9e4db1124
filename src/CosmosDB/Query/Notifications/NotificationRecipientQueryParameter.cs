/*
 * Filters notifications by recipient: GetQuery returns Notification.recipient = @recipient, and
 * GetParameters binds @recipient to the recipient string given to the constructor.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.Notifications
{
    public class NotificationRecipientQueryParameter:IQueryParameter
    {
        private string recipient;

        public NotificationRecipientQueryParameter(string recipient)
        {
            this.recipient = recipient;
        }
        public Dictionary<string, object> GetParameters()
        {
            // The key carries the @ prefix so that it equals the placeholder name in the condition
            // text.
            var parameters = new Dictionary<string, object>
            {
                { "@recipient", recipient }

            };
            return parameters;
        }

        public string GetQuery()
        {
            return "Notification.recipient = @recipient";
        }
    }



}
