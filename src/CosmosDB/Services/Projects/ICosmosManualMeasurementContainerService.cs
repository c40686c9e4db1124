/*
 * Declares asynchronous manual measurement fetch by id and operator, a query-filtered listing,
 * update and create, each returning the measurement or a list.
 */
using Microsoft.Azure.Cosmos;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Measurements.ManualMeasurements;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosManualMeasurementContainerService
    {
        /// <summary>
        /// The second argument is the operator id, not a project period.
        /// </summary>
        Task<ManualMeasurement> GetManualMeasurementAsync(string manualMeasurementId, string operatorId);
        Task<List<ManualMeasurement>> GetManualMeasurementsAsync(List<IQueryParameter> queryParameters);
        Task<ManualMeasurement> UpdateManualMeasurementAsync(ManualMeasurement manualMeasurement);
        Task<ManualMeasurement> CreateManualMeasurementAsync(ManualMeasurement manualMeasurement);
    }
}
