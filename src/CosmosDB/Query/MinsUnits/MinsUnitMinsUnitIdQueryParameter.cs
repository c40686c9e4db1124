/*
 * Filters on MinsUnit.minsUnitId equal to one id. The query it joins must alias its source as
 * MinsUnit, and the @minsUnitId value from GetParameters must be bound with the fragment.
 */
namespace Zaldetor.CosmosDB.Query.MinsUnits;

public class MinsUnitMinsUnitIdQueryParameter : IQueryParameter
{
    private readonly string minsUnitId;

    public MinsUnitMinsUnitIdQueryParameter(string minsUnitId)
    {
        this.minsUnitId = minsUnitId;
    }

    public Dictionary<string, object> GetParameters()
    {
        var queryParameters = new Dictionary<string, object>
        {
            { "@minsUnitId", minsUnitId }
        };
        return queryParameters;
    }

    public string GetQuery()
    {
        return "MinsUnit.minsUnitId= @minsUnitId";
    }
}
