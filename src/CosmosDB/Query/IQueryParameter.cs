/*
 * Filter contract: a WHERE fragment plus its named values; Empty builds a new list.
 */
namespace Zaldetor.CosmosDB.Query;

public interface IQueryParameter
{
    string GetQuery();
    Dictionary<string, object> GetParameters();

    public static List<IQueryParameter> Empty
    {
        get => new List<IQueryParameter>();
    }
}
