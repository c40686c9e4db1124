/*
 * Responses for one ContractorOffice and for a set of them; the list variant stores its offices in
 * a property named Users, alongside a TotalCount.
 */
using Zaldetor.Model.ContractorOffices;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class ContractorOfficeApiResponseDto : ApiResponseDto
    {
        public ContractorOffice ContractorOffice { get; set; }
    }
    public class ContractorOfficesApiResponseDto : ApiResponseDto
    {
        public List<ContractorOffice> Users { get; set; }
        public int TotalCount { get; set; }
    }
}
