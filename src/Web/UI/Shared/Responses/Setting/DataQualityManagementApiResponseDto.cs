/*
 * Response carrying one DataQualityManagement settings object plus the inherited error fields.
 */
using Zaldetor.Model.Settings;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses.Setting
{
    public class DataQualityManagementApiResponseDto : ApiResponseDto
    {
        public DataQualityManagement DataQualityManagement { get; set; }
    }
}
