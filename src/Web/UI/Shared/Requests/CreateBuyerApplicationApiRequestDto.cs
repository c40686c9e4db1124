/*
 * Carries a required BuyerInterestApplication, a HostUrl that starts as an empty string rather
 * than null, and optional FileStreamDto payloads for the authorization document and the certified
 * file.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Shared.Model;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class CreateBuyerApplicationApiRequestDto
    {
        public required BuyerInterestApplication BuyerInterestApplication { get; set; }
        public string HostUrl { get; set; } = "";
        public FileStreamDto? AuthorizationDocumentDto { get; set; }
        public FileStreamDto? FileCertifiedDto { get; set; }
    }
}
