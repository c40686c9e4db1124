/*
 * Filters projects by their pendingComputation flag. It returns a fixed equality clause and binds
 * the stored bool to @pendingComputation.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by pending computation flag
    /// </summary>
    public class ProjectComputationQueryParameter : IQueryParameter
    {
        /// <summary>
        /// Both true and false produce a clause. Passing false therefore selects projects whose
        /// flag is false; it does not switch the filter off.
        /// </summary>
        private readonly bool pendingComputation;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pendingComputation"></param>
        public ProjectComputationQueryParameter(bool pendingComputation)
        {
            this.pendingComputation = pendingComputation;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@pendingComputation", this.pendingComputation }
            };
        }

        public string GetQuery()
        {
            return "projects.pendingComputation = @pendingComputation";
        }
    }
}
