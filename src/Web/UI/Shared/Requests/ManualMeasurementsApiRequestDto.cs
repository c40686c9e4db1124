/*
 * Country and status filter arrays plus a free-text Search string for querying manual
 * measurements.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class ManualMeasurementsApiRequestDto
    {
        public string[] Countries { get; set; }
        public string[] Statuses { get; set; }
        public string Search { get; set; }
    }
}
