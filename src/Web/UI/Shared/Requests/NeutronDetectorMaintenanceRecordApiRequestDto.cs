/*
 * Pairs an optional neutron detector maintenance record with the MinsUnitName, HostUrl and
 * IsEnable values sent alongside it.
 */
using Zaldetor.Model.MinsUnit.Neutrons;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class NeutronDetectorMaintenanceRecordApiRequestDto
    {
        public NeutronDetectorMaintenanceRecord? NeutronDetectorMaintenance { get; set; }
        public string MinsUnitName { get; set; }
        public string HostUrl { get; set; }
        public bool IsEnable { get; set; }
    }
}
