/*
 * Declares asynchronous measurement create and edit, a fetch by measurement id and project period
 * id, and a listing filtered by query parameters.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Projects;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosMeasurementContainerService
    {
        Task<Measurement> CreateMeasurementAsync(Measurement measurement);
        Task<Measurement> EditMeasurementAsync(Measurement measurement);
        Task<Measurement> GetMeasurementAsync(string measurementId, string projectPeriodId);
        Task<List<Measurement>> GetMeasurementsAsync(List<IQueryParameter> queryParameters);
    }
}
