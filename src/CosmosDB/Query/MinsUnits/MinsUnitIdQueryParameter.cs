/*
 * Matches a MinsUnit by its own id: GetQuery gives MinsUnit.id= @id, and GetParameters binds @id
 * to the constructor's id in a new dictionary.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.MinsUnits
{
    public class MinsUnitIdQueryParameter : IQueryParameter
    {
        private string id;

        /// <summary>
        /// A null id is kept and passed on as a null parameter value.
        /// </summary>
        public MinsUnitIdQueryParameter(string id)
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
            return "MinsUnit.id= @id";
        }
    }
}
