/*
 * Pairs an optional MinsUnitMaintenanceRecord with the MinsUnitName, HostUrl and IsEnable values
 * sent alongside it.
 */
using Zaldetor.Model.MinsUnit;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class MinsUnitMaintenanceRecordApiRequestDto
    {
        public MinsUnitMaintenanceRecord? MinsUnitRecord { get; set; }
        public string MinsUnitName { get; set; }
        public string HostUrl { get; set; }
        public bool IsEnable { get; set; }
    }
}
