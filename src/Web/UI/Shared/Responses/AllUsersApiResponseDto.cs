/*
 * Response carrying a list of plain User entries plus separate lists of project owners, program
 * managers, auditors, operators and contractors.
 */
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class AllUsersApiResponseDto : ApiResponseDto
    {
        public List<User> Users { get; set; }
        public List<ProjectOwner> ProjectOwners { get; set; }
        public List<ProgramManager> ProgramManagers { get; set; }
        public List<Auditor> Auditors { get; set; }
        public List<Operator> Operators { get; set; }
        public List<Contractor> Contractors { get; set; }
        /// <summary>
        /// A separate value that nothing here ties to the length of any of the lists.
        /// </summary>
        public int TotalCount { get; set; }
    }
}
