/*
 * Request body holding a required list of BlobVersioned snapshot entries.
 */
using Zaldetor.Web.UI.Shared.Model;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SnapshotsApiRequestDto
    {
        public required List<BlobVersioned> Snapshots { get; set; }
    }
}
