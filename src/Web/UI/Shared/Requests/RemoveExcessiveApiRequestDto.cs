/*
 * Holds the required ActualFiles list of strings as a request body.
 */
using Zaldetor.Web.UI.Shared.Model;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class RemoveExcessiveApiRequestDto
    {
        public required List<string> ActualFiles { get; set; }
    }
}
