/*
 * Filters on MinsUnit.type equal to a given string. It is valid only in a query that aliases its
 * source as MinsUnit, with @type from GetParameters bound.
 */
namespace Zaldetor.CosmosDB.Query.MinsUnits;

public class MinsUnitMaintenanceRecordTypeQueryParameter : IQueryParameter
{
    private readonly string type;

    public MinsUnitMaintenanceRecordTypeQueryParameter(string type)
    {
        this.type = type;
    }

    public Dictionary<string, object> GetParameters()
    {
        var queryParameters = new Dictionary<string, object>
        {
            { "@type", type }
        };
        return queryParameters;
    }

    public string GetQuery()
    {
        return "MinsUnit.type = @type";
    }
}
