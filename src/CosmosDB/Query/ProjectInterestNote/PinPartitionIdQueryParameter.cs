/*
 * Filters on PIN.partitionId equal to a given id. The query must alias its source as PIN and bind
 * @partitionId from GetParameters, because the fragment holds only the parameter name.
 */
namespace Zaldetor.CosmosDB.Query.ProjectInterestNote;

public class PinPartitionIdQueryParameter : IQueryParameter
{
    private readonly string partitionId;

    public PinPartitionIdQueryParameter(string partitionId)
    {
        this.partitionId = partitionId;
    }

    public Dictionary<string, object> GetParameters()
    {
        var queryParameters = new Dictionary<string, object>
        {
            { "@partitionId", partitionId }
        };
        return queryParameters;
    }

    public string GetQuery()
    {
        return "PIN.partitionId = @partitionId";
    }
}
