/*
 * Holds the list of Ids to export; it is not marked required, so it is null unless set.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class ExportAllApiRequestDto
    {
        public List<string> Ids { get; set; }
    }
}
