/*
 * Filters on PIN.status equal to a given string, for a query aliased PIN. The value reaches the
 * query only through GetParameters as @status and never appears inside the fragment text.
 */
namespace Zaldetor.CosmosDB.Query.ProjectInterestNote;

public class PinStatusQueryParameter : IQueryParameter
{
    private readonly string status;

    public PinStatusQueryParameter(string status)
    {
        this.status = status;
    }

    public Dictionary<string, object> GetParameters()
    {
        var queryParameters = new Dictionary<string, object>
        {
            { "@status", status }
        };
        return queryParameters;
    }

    public string GetQuery()
    {
        return "PIN.status = @status";
    }
}
