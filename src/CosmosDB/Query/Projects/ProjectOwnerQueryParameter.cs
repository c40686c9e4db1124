namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by project owner name
    /// </summary>
    public class ProjectOwnerQueryParameter : IQueryParameter
    {
        private readonly string projectOwner;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="projectOwner"></param>
        public ProjectOwnerQueryParameter(string projectOwner)
        {
            this.projectOwner = projectOwner;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@projectOwner", this.projectOwner }
            };
        }

        /// <summary>
        /// The clause is an exact, case-sensitive match on the owner's name, unlike the CONTAINS
        /// search in the project user parameter.
        /// </summary>
        public string GetQuery()
        {
            return "projects.projectOwner.name = @projectOwner";
        }
    }
}
