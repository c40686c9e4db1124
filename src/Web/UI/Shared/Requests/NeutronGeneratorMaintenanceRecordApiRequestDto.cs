/*
 * Pairs an optional neutron generator maintenance record with the MinsUnitName and HostUrl, plus
 * an IsEnable flag that defaults to false.
 */
using Zaldetor.Model.MinsUnit.Neutrons;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class NeutronGeneratorMaintenanceRecordApiRequestDto
    {
        public NeutronGeneratorMaintenanceRecord? NeutronGeneratorMaintenance { get; set; }
        public string MinsUnitName { get; set; }
        public string HostUrl { get; set; }
        public bool IsEnable { get; set; }
    }
}
