/*
 * Request body holding a required list of strings under Blobs, which object initializers must set.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class BlobsApiRequestDto
    {
        public required List<string> Blobs { get; set; }
    }
}
