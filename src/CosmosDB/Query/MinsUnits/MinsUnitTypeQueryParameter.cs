/*
 * Filters on MinsUnit.type equal to a given string. It can be used only in a query that aliases
 * its source as MinsUnit and binds the @type value from GetParameters.
 */
namespace Zaldetor.CosmosDB.Query.MinsUnits;

public class MinsUnitTypeQueryParameter : IQueryParameter
{
    private readonly string type;

    public MinsUnitTypeQueryParameter(string type)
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
