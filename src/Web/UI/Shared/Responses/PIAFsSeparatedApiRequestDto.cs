namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class PIAFsSeparatedApiRequestDto.
    /// </summary>
    public class PIAFsSeparatedApiRequestDto
    {
        /// <summary>
        /// Gets or sets the Page.
        /// </summary>
        public required int Page { get; set; }

        /// <summary>
        /// Gets or sets the PageSize.
        /// </summary>
        public required int PageSize { get; set; }

        /// <summary>
        /// Gets or sets the SearchText.
        /// </summary>
        public string SearchText { get; set; }

        /// <summary>
        /// Gets or sets the Country.
        /// </summary>
        public string Country { get; set; }
    }
}
