/*
 * Filters on MinsUnit.detectorId: GetQuery returns the condition with an @id placeholder, and
 * GetParameters maps @id to the id captured by the constructor.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.Detectors
{
    public class MinsUnitDetectorIdQueryParameter : IQueryParameter
    {
        private string id;

        /// <summary>
        /// The id is stored unchecked, so a null id becomes a null parameter value.
        /// </summary>
        public MinsUnitDetectorIdQueryParameter(string id)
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
            return "MinsUnit.detectorId = @id";
        }
    }
}
