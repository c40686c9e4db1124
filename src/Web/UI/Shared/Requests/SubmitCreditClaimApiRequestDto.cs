/*
 * Names a required ProjectPeriodId plus a SendEmail flag that defaults to false.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SubmitCreditClaimApiRequestDto
    {
        public required string ProjectPeriodId { get; set; }
        public bool SendEmail { get; set; }
    }
}
