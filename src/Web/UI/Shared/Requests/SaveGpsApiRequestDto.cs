/*
 * Request to save a GPS for a required MinsUnitId, with a GpsMaintenance record that may be left
 * unset.
 */
using Zaldetor.Model.MinsUnit.GPSs;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveGpsApiRequestDto
    {
        public required GPS Gps { get; set; }
        public required string MinsUnitId { get; set; }
        public GPSMaintenanceRecord GpsMaintenance { get; set; }
    }
}
