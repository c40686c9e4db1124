/*
 * Wraps the single required Zone to be exported.
 */
using Zaldetor.Model.Measurements;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class ExportZoneApiRequestDto
    {
        public required Zone Zone { get; set; }
    }
}
