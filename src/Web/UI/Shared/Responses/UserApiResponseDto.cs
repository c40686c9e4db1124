/*
 * User responses: a generic single-user result restricted to User or its subtypes, a create result
 * that reuses the submit shape with Messages and CredentialsFile, and an edit result with its own
 * Messages list.
 */
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class UserApiResponseDto<T> : ApiResponseDto where T : User
    {
        public T User { get; set; }
    }
    public class UserCreateApiResponseDto : PIAFSubmitApiResponseDto
    {
    }
    public class UserEditApiResponseDto : ApiResponseDto
    {
        public List<MessageApiResponseDto> Messages { get; set; } = new List<MessageApiResponseDto>();
    }
}
