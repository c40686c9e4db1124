/*
 * Carries a required CreditClaim, optional validation and review files as FileStreamDto, and a
 * SendEmail flag that defaults to false.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Shared.Model;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveAuditorReportApiRequestDto
    {
        public required CreditClaim CreditClaim { get; set; }
        public FileStreamDto? ValidationFile { get; set; }
        public FileStreamDto? ReviewFile { get; set; }
        public bool SendEmail { get; set; }
    }
}
