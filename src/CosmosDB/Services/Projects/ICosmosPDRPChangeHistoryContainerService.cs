/*
 * Declares asynchronous change record create, edit and listing by project period, plus a delete by
 * id and project period that reports success as a bool.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosPDRPChangeHistoryContainerService
    {
        Task<PDRPChangeRecord> CreateAsync(PDRPChangeRecord pdrpChangeRecord);
        Task<bool> DeleteAsync(string id, string projectPeriodId);
        Task<PDRPChangeRecord> EditAsync(PDRPChangeRecord pdrpChangeRecord);
        Task<List<PDRPChangeRecord>> GetAllByProjectPeriodAsync(string projectPeriodId);
    }
}
