using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.Notifications
{
    public class NotificationRecipientQueryParameter:IQueryParameter
    {
        private string id;

        public NotificationRecipientQueryParameter(string id)
        {
            this.id = id;
        }
        public Dictionary<string, object> GetParameters()
        {
            var paramater = new Dictionary<string, object>
            {
                { "@recipient", id }

            };
            return paramater;
        }

        public string GetQuery()
        {
            // The @recipient placeholder must match the key in GetParameters, and the Notification
            // alias must match the enclosing query.
            return "Notification.recipient = @recipient";
        }
    }



}
