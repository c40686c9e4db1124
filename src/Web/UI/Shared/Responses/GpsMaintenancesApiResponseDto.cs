using Zaldetor.Model.MinsUnit.GPSs;
using Zaldetor.Web.UI.Shared.Responses.Base;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class GpsMaintenancesApiResponseDto.
    /// </summary>
    public class GpsMaintenancesApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the GPSMaintenance.
        /// </summary>
        public List<GPSMaintenanceRecord> GPSMaintenances { get; set; }
    }
}
