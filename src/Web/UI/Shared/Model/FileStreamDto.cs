namespace Zaldetor.Web.UI.Shared.Model;

/// <summary>
/// A file sent with a request; the shapes here only carry it.
/// </summary>
public class FileStreamDto
{
}
