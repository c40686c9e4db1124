/*
 * Stores project design review plans, each addressed by an id plus a partition id. Writes cover
 * whole-document create, edit and delete, single-field patches, and section-level edits. Reads
 * fetch a plan by id alone, the latest plan of a project, the plan for a project period, the
 * rejected plans of a period, a public projection, or a filtered list.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.CosmosDB.Query;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosProjectDesignReviewPlanContainerService
    {

        Task<ProjectDesignReviewPlan?> CreateAsync(ProjectDesignReviewPlan projectDesignReviewPlan);
        /// <summary>
        /// The second argument is a project period id, where the other calls take a partition id.
        /// </summary>
        Task<bool> DeleteAsync(string id, string projectPeriodId);
        Task<ProjectDesignReviewPlan?> EditAsync(ProjectDesignReviewPlan projectDesignReviewPlan);
        Task<ProjectDesignReviewPlan?> PatchFieldAsync(string id, string partitionId, ProjectAreaField field, int? index = default);

        /// <summary>
        /// Section edits come in three overloads taking a generic model, a string or an int, each
        /// naming its target by a section string next to the plan id and partition id.
        /// </summary>
        Task<ProjectDesignReviewPlan?> EditAsync<T>(string pdrpId, string partitionId, T model, string section);
        Task<ProjectDesignReviewPlan?> EditAsync(string pdrpId, string partitionId, string data, string section);
        Task<ProjectDesignReviewPlan?> EditAsync(string pdrpId, string partitionId, int data, string section);

        Task<ProjectDesignReviewPlan?> GetAsync(string pdrpId, string partitionId);
        Task<ProjectDesignReviewPlan?> GetByPdrpIdAsync(string id);
        Task<ProjectDesignReviewPlan?> GetLatestPDRPAsync(string projectId);
        Task<ProjectDesignReviewPlan?> GetForProjectAsync(string projectId, string projectPeriodId);
        Task<List<ProjectDesignReviewPlan>?> GetAllRejectedAsync(string projectPeriodId);
        Task<ProjectDesignReviewPlan?> GetForProjectPeriodAsync(string id, string projectId, string projectPeriodId);
        Task<ProjectDesignReviewPlanPublic?> GetForPublicProjectPeriodAsync(string id, string projectId, string projectPeriodId);
        Task<List<ProjectDesignReviewPlan>?> GetAllAsync(List<IQueryParameter> queryParameters);

    }
}
