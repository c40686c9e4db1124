/*
 * Request for a MinsUnit PDF with required Id, ProjectPeriodId, ProjectId and HostUrl, and an
 * IsEnable flag that defaults to false.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class MinsUnitPdfApiRequestDto
    {
        public required string Id { get; set; }
        public required string ProjectPeriodId { get; set; }
        public required string ProjectId { get; set; }
        public required string HostUrl { get; set; }
        public bool IsEnable { get; set; }
    }
}
