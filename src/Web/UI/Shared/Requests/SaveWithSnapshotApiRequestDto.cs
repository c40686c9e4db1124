/*
 * Pairs a required Path string with a required FileStreamDto file payload.
 */
using Zaldetor.Web.UI.Shared.Model;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveWithSnapshotApiRequestDto
    {
        public required string Path { get; set; }
        public required FileStreamDto File { get; set; }
    }
}
