/*
 * Four required ids: the project, the project period, and the OldPdrpId and NewPdrpId pair that
 * the copy request refers to.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class CopyOldPdrpToNewPdrpApiRequestDto
    {
        public required string ProjectId { get; set; }
        public required string ProjectPeriodId { get; set; }
        public required string NewPdrpId { get; set; }
        public required string OldPdrpId { get; set; }
    }
}
