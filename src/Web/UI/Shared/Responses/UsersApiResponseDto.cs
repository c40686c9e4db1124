/*
 * Generic response listing users of type T, where T must be User or one of its subtypes.
 */
using Zaldetor.Model.Misc;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class UsersApiResponseDto<T> : ApiResponseDto where T : User
    {
        public List<T> Users { get; set; }
    }
}
