/*
 * Holds the required list of record strings to bundle into a zip.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class ZipRequestedRecordsApiRequestDto
    {
        public required List<string> RequestedRecords { get; set; }
    }
}
