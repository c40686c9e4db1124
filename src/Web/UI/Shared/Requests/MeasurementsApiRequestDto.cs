/*
 * Measurement filters by user, contractor office, project, statuses and search text; IsActive and
 * IsBlocked are nullable, so each has three states: true, false or unset.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class MeasurementsApiRequestDto
    {
        public string UserId { get; set; }
        public string ContractorOfficeId { get; set; }
        public string ProjectId { get; set; }
        public string[] Statuses { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsBlocked { get; set; }
        public string Search { get; set; }
    }
}
