/*
 * Holds four id filters for neutron equipment, each pairing a predicate string with a dictionary
 * that binds @id to the id given at construction. Two compare MinsUnit.id, and the other two
 * compare neutronDetector.id or neutronGenerator.id, so the choice of class decides which alias
 * the predicate refers to.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.Neutrons
{
    public class MinsUnitNeutronDetectorIdQueryParameter : IQueryParameter
    {
        private readonly string id;

        public MinsUnitNeutronDetectorIdQueryParameter(string id)
        {
            this.id = id;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object> { { "@id", id } };
        }

        public string GetQuery()
        {
            return "MinsUnit.id = @id";
        }
    }

    /// <summary>
    /// Returns the same text and parameter as the detector variant above, so the two are
    /// interchangeable at query level.
    /// </summary>
    public class MinsUnitNeutronGeneratorIdQueryParameter : IQueryParameter
    {
        private readonly string id;

        public MinsUnitNeutronGeneratorIdQueryParameter(string id)
        {
            this.id = id;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object> { { "@id", id } };
        }

        public string GetQuery()
        {
            return "MinsUnit.id = @id";
        }
    }

    public class NeutronDetectorIdQueryParameter : IQueryParameter
    {
        private readonly string id;

        public NeutronDetectorIdQueryParameter(string id)
        {
            this.id = id;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object> { { "@id", id } };
        }

        public string GetQuery()
        {
            return "neutronDetector.id = @id";
        }
    }

    public class NeutronGeneratorIdQueryParameter : IQueryParameter
    {
        private readonly string id;

        public NeutronGeneratorIdQueryParameter(string id)
        {
            this.id = id;
        }

        public Dictionary<string, object> GetParameters()
        {
            // The key must match the @id placeholder in GetQuery; changing only one of them leaves
            // the placeholder without a value.
            return new Dictionary<string, object> { { "@id", id } };
        }

        public string GetQuery()
        {
            return "neutronGenerator.id = @id";
        }
    }
}
