/*
 * Response carrying a list of NeutronGeneratorMaintenanceRecord entries along with the inherited
 * error fields.
 */
using Zaldetor.Model.MinsUnit.Neutrons;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class NeutronGeneratorMaintenancesApiResponseDto : ApiResponseDto
    {
        public List<NeutronGeneratorMaintenanceRecord> NeutronGeneratorMaintenances { get; set; }
    }
}
