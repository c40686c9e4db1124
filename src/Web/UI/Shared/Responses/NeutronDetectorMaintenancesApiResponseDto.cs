/*
 * Response carrying a list of NeutronDetectorMaintenanceRecord entries along with the inherited
 * error fields.
 */
using Zaldetor.Model.MinsUnit.Neutrons;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class NeutronDetectorMaintenancesApiResponseDto : ApiResponseDto
    {
        public List<NeutronDetectorMaintenanceRecord> NeutronDetectorMaintenances { get; set; }
    }
}
