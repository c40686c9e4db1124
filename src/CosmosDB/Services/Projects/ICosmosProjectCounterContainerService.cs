/*
 * Reads and replaces a project counter; the read takes no argument, so callers cannot choose among
 * counters.
 */
using Zaldetor.Model.Projects;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosProjectCounterContainerService
    {
        Task<ProjectCounter?> GetProjectCounterAsync();
        Task<ProjectCounter?> SetProjectCounterAsync(ProjectCounter projectCounter);
    }
}
