/*
 * Carries a replacement file payload as a FileStreamDto, together with the required OldFileName
 * and NewFileName strings.
 */
using Zaldetor.Web.UI.Shared.Model;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class ReplaceMinsUnitFilesApiRequestDto
    {
        public required FileStreamDto File { get; set; }
        public required string OldFileName { get; set; }
        public required string NewFileName { get; set; }
    }
}
