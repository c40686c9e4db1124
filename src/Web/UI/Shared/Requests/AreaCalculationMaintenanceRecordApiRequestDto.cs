/*
 * Request body pairing an optional area-calculation maintenance record with the MinsUnitName,
 * HostUrl and IsEnable values sent with it.
 */
using Zaldetor.Model.AreaCalculations;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class AreaCalculationMaintenanceRecordApiRequestDto
    {
        public AreaCalculationMaintenanceRecord? AreaCalculationMaintenance { get; set; }
        public string MinsUnitName { get; set; }
        public string HostUrl { get; set; }
        public bool IsEnable { get; set; }
    }
}
