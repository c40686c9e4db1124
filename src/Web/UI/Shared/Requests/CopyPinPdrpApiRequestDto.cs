/*
 * Four required ids, ProjectId, ProjectPeriodId, PdrpId and PinId, identifying the PDRP and the
 * PIN that the copy request involves.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class CopyPinPdrpApiRequestDto
    {
        public required string ProjectId { get; set; }
        public required string ProjectPeriodId { get; set; }
        public required string PdrpId { get; set; }
        public required string PinId { get; set; }
    }
}
