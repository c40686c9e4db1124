using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.MinsUnits
{
    public class MinsUnitMaintenanceRecordIdQueryParameter : IQueryParameter
    {
        private string id;

        public MinsUnitMaintenanceRecordIdQueryParameter(string id)
        {
            this.id = id;
        }

        public Dictionary<string, object> GetParameters()
        {
            var parameters = new Dictionary<string, object>()
            {
                    {"@minsUnitId", id }
                };
            return parameters;
        }

        public string GetQuery()
        {
            // Compares minsUnitId rather than id, so every document carrying that value matches,
            // which may be several.
            return "MinsUnit.minsUnitId= @minsUnitId";
        }
    }
}
