/*
 * Wraps a required AuditorCommunication; IsAuditor starts as true unless an initializer sets it to
 * false.
 */
using Zaldetor.Model.CreditClaims.Communication;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveCommunicationApiRequestDto
    {
        public required AuditorCommunication Communication { get; set; }

        public bool IsAuditor { get; set; } = true;
    }
}
