namespace Zaldetor.Web.UI.Shared.Model;

/// <summary>
/// A stored file version named in snapshot requests and replies; the shapes here only carry it.
/// </summary>
public class BlobVersioned
{
}
