/*
 * Filters records whose MinsUnit.minsUnitId equals a given id. The fragment carries only the name
 * @minsUnitId, so the enclosing query must alias its source as MinsUnit and also bind the value
 * from GetParameters.
 */
namespace Zaldetor.CosmosDB.Query.MinsUnits;

public class MinsUnitMaintenanceRecordMinsUnitIdQueryParameter : IQueryParameter
{
    private readonly string minsUnitId;

    public MinsUnitMaintenanceRecordMinsUnitIdQueryParameter(string minsUnitId)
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
        return "MinsUnit.minsUnitId = @minsUnitId";
    }
}
