/*
 * Base class for the API response DTOs, with a success state derived from ErrorCode instead of
 * being stored.
 */
namespace Zaldetor.Web.UI.Shared.Responses.Base
{
    public class ApiResponseDto
    {
        public string ErrorCode { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// A null or "" ErrorCode gives true; any other value, such as "E1", gives false whatever
        /// Message holds.
        /// </summary>
        public bool IsSuccess => string.IsNullOrEmpty(ErrorCode);
    }
}
