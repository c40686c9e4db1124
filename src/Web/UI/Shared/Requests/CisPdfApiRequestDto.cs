/*
 * Request for a CIS PDF that names the project, project period and PDRP, with the product name,
 * HostUrl, an IsEnable flag and a required IsCrop flag.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class CisPdfApiRequestDto
    {
        public required string ProjectId { get; set; }
        public required string ProjectPeriodId { get; set; }
        public required string PdrpId { get; set; }
        public required string ProductName { get; set; }
        public required string HostUrl { get; set; }
        public bool IsEnable { get; set; }
        public required bool IsCrop { get; set; }
        /// <summary>
        /// Nullable, so a missing quantity stays distinct from a quantity of zero.
        /// </summary>
        public double? ProductQuantity { get; set; }
    }
}
