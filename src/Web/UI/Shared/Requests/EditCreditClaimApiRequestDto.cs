/*
 * Carries an edited CreditClaim and a SendEmail flag, which defaults to false.
 */
using Zaldetor.Model.CreditClaims;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class EditCreditClaimApiRequestDto
    {
        public required CreditClaim CreditClaim { get; set; }
        public bool SendEmail { get; set; }
    }
}
