/*
 * Stores and reads gamma detectors and their maintenance records in one Cosmos DB container named
 * "MinsUnit". Detectors are kept inside each unit document's detectors array, so a create or edit
 * reads the whole unit document, changes the array in memory and replaces the document.
 * Maintenance records are separate documents in the same container, marked by a type field and
 * written to the partition given by their MinsUnitId. Filtered queries are built by joining each
 * IQueryParameter's GetQuery fragment with AND, then binding that parameter's GetParameters pairs
 * on the QueryDefinition. A Cosmos NotFound error is turned into a null result, and other Cosmos
 * errors reach the caller.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.Detectors;
using Zaldetor.CosmosDB.Query.MinsUnits;
using Zaldetor.CosmosDB.Services.MinsUnits;
using Zaldetor.Model.Misc;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.MinsUnit.Detectors;
using Microsoft.Azure.Cosmos;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.MinsUnits;

public class CosmosDetectorContainerService : ICosmosDetectorContainerService
{
    /// <summary>
    /// Set once in the constructor and shared by every method, both for unit documents and for
    /// maintenance record documents.
    /// </summary>
    private readonly Container container;

    public CosmosDetectorContainerService(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "MinsUnit");
    }

    //Get All Detectors
    public async Task<List<GammaDetector>> GetAllDetectorsAsync()
    {
        // The JOIN gives one row per element of c.detectors, so a unit with three detectors gives
        // three rows and a unit with none gives none. The subquery attaches the parent's name and
        // id to each row. Only four detector fields are projected, so other GammaDetector
        // properties stay at their defaults.
        QueryDefinition query = new QueryDefinition(@"SELECT (SELECT c.name, c.id FROM c) as MinsUnit, detectors.name, detectors.boardSerialId, detectors.detectorNumber, detectors.isActive FROM c JOIN detectors IN c.detectors");
        FeedIterator<GammaDetector> feedIterator = container.GetItemQueryIterator<GammaDetector>(query);
        List<GammaDetector> results = new List<GammaDetector>();
        // Reads every page into one list. There is no try/catch here, so any Cosmos error reaches
        // the caller.
        while (feedIterator.HasMoreResults)
        {
            FeedResponse<GammaDetector> response = await feedIterator.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results;
    }

    #region ADD/ EDIT
    public async Task<GammaDetector> CreateDetectorAsync(GammaDetector gammaDetector, string minsUnitId)
    {
        // Trims the values before storing them. CreatedAt and UpdatedAt get the same timestamp, so
        // a new detector starts with them equal.
        gammaDetector.SetTrim();
        gammaDetector.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
        gammaDetector.UpdatedAt = gammaDetector.CreatedAt;
        try
        {

            // The unit id is used both as item id and as partition key. A missing unit throws
            // NotFound, which the catch below turns into null.
            ItemResponse<MinsUnit> minsUnitItemResponse = await this.container.ReadItemAsync<MinsUnit>(minsUnitId, new PartitionKey(minsUnitId));
            // Copies Id into MinsUnitId so the partition key passed to ReplaceItemAsync equals the
            // document id that was read.
            minsUnitItemResponse.Resource.MinsUnitId = minsUnitItemResponse.Resource.Id;
            // Nothing checks the existing entries, so a detector whose Id is already in the array
            // is added as a second entry.
            minsUnitItemResponse.Resource.Detectors.Add(gammaDetector);
            await this.container.ReplaceItemAsync(minsUnitItemResponse.Resource, minsUnitItemResponse.Resource.Id, new PartitionKey(minsUnitItemResponse.Resource.MinsUnitId));
            return gammaDetector;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }
    public async Task<GammaDetector> EditDetectorAsync(GammaDetector gammaDetector, string minsUnitId)
    {
        gammaDetector.SetTrim();
        // Only UpdatedAt is refreshed here. CreatedAt is whatever value the caller's object
        // carries.
        gammaDetector.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        try
        {

            ItemResponse<MinsUnit> minsUnitItemResponse = await this.container.ReadItemAsync<MinsUnit>(minsUnitId, new PartitionKey(minsUnitId));
            // Removes only the first entry with a matching Id. The break is needed because
            // removing from a List during foreach would make the next iteration throw. If nothing
            // matches, the edit acts as an append.
            foreach (GammaDetector detector in minsUnitItemResponse.Resource.Detectors)
            {
                if (detector.Id == gammaDetector.Id)
                {
                    minsUnitItemResponse.Resource.Detectors.Remove(detector);
                    break;
                }
            }
            minsUnitItemResponse.Resource.MinsUnitId = minsUnitItemResponse.Resource.Id;
            // The edited detector is appended at the end, so its position in the array changes
            // after every edit.
            minsUnitItemResponse.Resource.Detectors.Add(gammaDetector);
            await this.container.ReplaceItemAsync(minsUnitItemResponse.Resource, minsUnitItemResponse.Resource.Id, new PartitionKey(minsUnitItemResponse.Resource.MinsUnitId));
            return gammaDetector;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }
    #endregion

    public async Task<GammaDetector> GetDetectorAsync(string id, string minsUnitId)
    {
        try
        {
            // Filters on both the detector id and the unit id. Their fragments are joined with AND
            // in this order.
            List<IQueryParameter> queryParams = new List<IQueryParameter>() {
                       new DetectorIdQueryParameter(id), new MinsUnitMinsUnitIdQueryParameter(minsUnitId),
                    };
            // Unlike GetAllDetectorsAsync, this projects the full detector fields. The subquery
            // adds a minsUnit object holding only the parent's id.
            var queryText = new StringBuilder(@"SELECT(SELECT MinsUnit.id FROM MinsUnit) as minsUnit,  detectors.id, detectors.name, detectors.isActive, detectors.boardSerialId, detectors.boardType, detectors.detectorNumber, detectors.detectorType, detectors.parameters, detectors.firstPeak, detectors.secondPeak, detectors.createdAt, detectors.updatedAt FROM MinsUnit JOIN detectors IN MinsUnit.detectors");

            if (queryParams.Count > 0)
            {
                queryText.Append(" WHERE ");
                queryText.Append(queryParams[0].GetQuery());

                for (int i = 1; i < queryParams.Count; i++)
                {
                    queryText.Append(" AND ");
                    queryText.Append(queryParams[i].GetQuery());
                }
            }
            QueryDefinition query = new QueryDefinition(queryText.ToString());
            // Parameters are bound after the text is built. Each key must match a name used in its
            // fragment's GetQuery text.
            foreach (var queryParam in queryParams)
            {
                foreach (var param in queryParam.GetParameters())
                {
                    query.WithParameter(param.Key, param.Value);
                }
            }

            FeedIterator<GammaDetector> feedIterator = container.GetItemQueryIterator<GammaDetector>(query);
            // If a page is read and holds no rows, FirstOrDefault sets result to null. This empty
            // object is returned only when the iterator yields no page at all.
            GammaDetector result = new GammaDetector() { };
            while (feedIterator.HasMoreResults)
            {
                FeedResponse<GammaDetector> response = await feedIterator.ReadNextAsync();
                // Takes the detector with the highest UpdatedAt among the rows in the page, and
                // stops at the first page that has one, so a later empty page cannot undo it.
                result = response.OrderByDescending(o => o.UpdatedAt)
                           .FirstOrDefault();
                if (result != null)
                {
                    break;
                }
            }
            return result;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    #region Maintenance History
    public async Task<List<DetectorMaintenanceRecord>> GetDetectorMaintenanceHistoryAsync(string detectorId, string minsUnitId)
    {
        try
        {

            // Three filters are applied: the record type marker, the detector id and the unit id.
            List<IQueryParameter> queryParams = new List<IQueryParameter>
            {
                new MinsUnitTypeQueryParameter("detectorMaintenanceRecord"),
                new MinsUnitDetectorIdQueryParameter(detectorId), new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
            };

            // SELECT * returns whole documents. The type filter keeps unit documents out of the
            // results.
            var queryText = new StringBuilder(@"SELECT * FROM MinsUnit");

            if (queryParams.Count > 0)
            {
                queryText.Append(" WHERE ");
                queryText.Append(queryParams[0].GetQuery());

                for (int i = 1; i < queryParams.Count; i++)
                {
                    queryText.Append(" AND ");
                    queryText.Append(queryParams[i].GetQuery());
                }
            }
            QueryDefinition query = new QueryDefinition(queryText.ToString());
            foreach (var queryParam in queryParams)
            {
                foreach (var param in queryParam.GetParameters())
                {
                    query.WithParameter(param.Key, param.Value);
                }
            }

            FeedIterator<DetectorMaintenanceRecord> feedIterator = container.GetItemQueryIterator<DetectorMaintenanceRecord>(query);
            List<DetectorMaintenanceRecord> results = new List<DetectorMaintenanceRecord>();
            while (feedIterator.HasMoreResults)
            {
                var response = await feedIterator.ReadNextAsync();
                results.AddRange(response.ToList());
                // Sorts again after every page, so the final list is newest RecordedOn first
                // across all pages. For example, pages [5, 9] then [7] end as [9, 7, 5].
                results = results.OrderByDescending(o => o.RecordedOn).ToList();

            }
            // If no record matches, this returns an empty list, not null.
            return results;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }


    public async Task<DetectorMaintenanceRecord> GetDetectorMaintenanceHistoryByIdAsync(string id)
    {
        try
        {

            // There is no unit id filter, so the query can match a record in any partition of the
            // container.
            List<IQueryParameter> queryParams = new List<IQueryParameter>
            {
               new MinsUnitTypeQueryParameter("detectorMaintenanceRecord"),
                new MinsUnitIdQueryParameter(id)
            };

            var queryText = new StringBuilder(@"SELECT * FROM MinsUnit");

            if (queryParams.Count > 0)
            {
                queryText.Append(" WHERE ");
                queryText.Append(queryParams[0].GetQuery());

                for (int i = 1; i < queryParams.Count; i++)
                {
                    queryText.Append(" AND ");
                    queryText.Append(queryParams[i].GetQuery());
                }
            }
            QueryDefinition query = new QueryDefinition(queryText.ToString());
            foreach (var queryParam in queryParams)
            {
                foreach (var param in queryParam.GetParameters())
                {
                    query.WithParameter(param.Key, param.Value);
                }
            }

            FeedIterator<DetectorMaintenanceRecord> feedIterator = container.GetItemQueryIterator<DetectorMaintenanceRecord>(query);
            // As in GetDetectorAsync, a read page with no rows makes the result null. This empty
            // object is returned only when no page is read at all.
            DetectorMaintenanceRecord result = new DetectorMaintenanceRecord() { };
            while (feedIterator.HasMoreResults)
            {
                FeedResponse<DetectorMaintenanceRecord> response = await feedIterator.ReadNextAsync();
                // Takes the first row of the page, and stops once a row is found.
                result = response.FirstOrDefault();
                if (result != null)
                {
                    break;
                }
            }
            return result;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    public async Task<DetectorMaintenanceRecord> CreateDetectorAsyncMaintenanceHistoryAsync(DetectorMaintenanceRecord maintenanceRecord)
    {
        try
        {
            // RecordedOn is always overwritten with the current UTC time, so any value the caller
            // set is lost.
            maintenanceRecord.SetTrim();
            maintenanceRecord.RecordedOn = DateTime.UtcNow.ToUnixTimestamp();
            // Setting this marker is what lets both history queries find the record through their
            // type filter.
            maintenanceRecord.Type = "detectorMaintenanceRecord";
            // The record goes into the partition named by the caller's MinsUnitId. The stored item
            // returned by Cosmos is given back to the caller.
            var response = await this.container.CreateItemAsync(maintenanceRecord, new PartitionKey(maintenanceRecord.MinsUnitId));
            return response.Resource;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }
    #endregion
}
