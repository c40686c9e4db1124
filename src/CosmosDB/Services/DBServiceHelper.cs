/*
 * Turns a list of query parameters into a Cosmos SQL QueryDefinition by appending their conditions
 * to the caller's SELECT text and binding their values.
 */
using System.Text;
using Zaldetor.CosmosDB.Query;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services
{
    public static class DBServiceHelper
    {
        public static QueryDefinition GetQueryDefinition(List<IQueryParameter> queryParameters, StringBuilder queryString) {
            //set the where string for query parameters; an empty GetQuery adds no condition
            var conditions = queryParameters.Select(p => p.GetQuery()).Where(q => !string.IsNullOrEmpty(q)).ToList();
            if (conditions.Count > 0) {
                queryString.Append("WHERE ");
            }
            for (int i = 0; i < conditions.Count; i++) {
                if (i == 0) {
                    queryString.Append(conditions[i]);
                } else {
                    queryString.Append(" AND " )
                        .Append(conditions[i]);
                }
            }
            
            var queryDefinition = new QueryDefinition(queryString.ToString());
            //set parameters for query filter
            foreach (var queryParameter in queryParameters) {
                foreach (var param in queryParameter.GetParameters()) {
                    queryDefinition.WithParameter(param.Key, param.Value);
                }
            }
            return queryDefinition;
        }
    }
}
