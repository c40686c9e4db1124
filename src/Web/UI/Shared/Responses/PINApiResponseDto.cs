/*
 * Responses for ProjectInterestNote data: one note, a list of notes, and a public variant that
 * returns ProjectInterestNotePublic under the same property name ProjectInterestNote.
 */
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class PINApiResponseDto : ApiResponseDto
    {
        public ProjectInterestNote ProjectInterestNote { get; set; }
    }
    public class PINsApiResponseDto : ApiResponseDto
    {
        public List<ProjectInterestNote> ProjectInterestNotes { get; set; }
    }
    public class PublicPINApiResponseDto : ApiResponseDto
    {
        public ProjectInterestNotePublic ProjectInterestNote { get; set; }
    }
}
