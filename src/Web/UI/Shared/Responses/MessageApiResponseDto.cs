namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class MessageApiResponseDto.
    /// </summary>
    public class MessageApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Message.
        /// </summary>
        public required string Message { get; set; }

        /// <summary>
        /// Gets or sets the Severity.
        /// </summary>
        public Severity Severity { get; set; }
    }
}
