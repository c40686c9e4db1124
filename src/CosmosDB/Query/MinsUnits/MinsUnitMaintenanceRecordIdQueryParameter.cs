/*
 * Filters on MinsUnit.id = @id, the same condition as MinsUnitIdQueryParameter, binding @id to the
 * stored id in a dictionary built afresh on each call.
 */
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
                    {"@id", id }
                };
            return parameters;
        }

        public string GetQuery()
        {
            return "MinsUnit.id = @id";
        }
    }
}
