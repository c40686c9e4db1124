using Zaldetor.Web.UI.Shared.Responses.Base;


namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class KmlZoneApiResponseDto.
    /// </summary>
    public class KmlZoneApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the KmlZone.
        /// </summary>
        public string KmlZone { get; set; }

        /// <summary>
        /// Gets or sets the KmlCell.
        /// </summary>
        public string KmlCell { get; set; }

        /// <summary>
        /// Gets or sets the KmlBoth.
        /// </summary>
        public string KmlBoth { get; set; }
    }
}
