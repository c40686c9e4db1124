/*
 * Pairs an optional GPS maintenance record with the MinsUnitName, HostUrl and IsEnable values sent
 * alongside it.
 */
using Zaldetor.Model.MinsUnit.GPSs;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class GPSMaintenanceRecordApiRequestDto
    {
        public GPSMaintenanceRecord? GpsMaintenance { get; set; }
        public string MinsUnitName { get; set; }
        public string HostUrl { get; set; }

        public bool IsEnable { get; set; }
    }
}
