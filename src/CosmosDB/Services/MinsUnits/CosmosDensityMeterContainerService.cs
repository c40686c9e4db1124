/*
 * Keeps density meter data in the Cosmos DB container "MinsUnit". The meter sits as a nested
 * densityMeter property on a mins unit document. Maintenance records are separate documents in the
 * same container, marked by a Type field and stored under their MinsUnitId partition key. Queries
 * build SQL from IQueryParameter objects joined with AND, bind each object's parameters, then page
 * through a FeedIterator. Meter writes read the whole unit, attach the meter and replace the unit.
 * Every method returns null on a Cosmos NotFound and rethrows other Cosmos errors.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.Densitys;
using Zaldetor.CosmosDB.Query.MinsUnits;
using Zaldetor.Model.Densitys;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.MinsUnits;

public class CosmosDensityMeterContainerService : ICosmosDensityMeterContainerService
{
    /// <summary>
    /// Resolved once in the constructor and shared by every method; each call goes through this one
    /// container handle.
    /// </summary>
    private readonly Container container;

    public CosmosDensityMeterContainerService(CosmosClient dbClient, string databaseName)
    {
        // GetContainer only builds a reference without a network call, so a wrong database name
        // surfaces as an error on the first read or query.
        container = dbClient.GetContainer(databaseName, "MinsUnit");
    }

    public async Task<DensityMeter> GetDensityMeterAsync(string id, string minsUnitId)
    {
        try
        {
            var queryParameters = new List<IQueryParameter>
            {

                new DensityMeterIdQueryParameter(id),
                new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
            };

            // The projection puts the meter's fields beside the owning unit's id, so each row maps
            // straight onto DensityMeter; fragments from GetQuery must use the MinsUnit and
            // densityMeter aliases defined here.
            StringBuilder sb = new StringBuilder("SELECT(SELECT MinsUnit.id FROM MinsUnit) as minsUnit,  densityMeter.id, densityMeter.model, densityMeter.serial, densityMeter.year, densityMeter.lastCalibration, densityMeter.createdAt, densityMeter.updatedAt FROM MinsUnit JOIN MinsUnit.densityMeter densityMeter");

            if (queryParameters.Count > 0)
            {
                // The first fragment follows WHERE and each later one is prefixed with AND; two
                // parameters give "WHERE <first> AND <second>".
                sb.Append(" WHERE ")
                    .Append(queryParameters[0].GetQuery());

                for (int i = 1; i < queryParameters.Count; i++)
                    sb.Append(" AND ")
                        .Append(queryParameters[i].GetQuery());
            }

            QueryDefinition queryDefinition = new QueryDefinition(sb.ToString());
            // Placeholder names used in the GetQuery text must match the keys from GetParameters,
            // or the query has unbound parameters.
            foreach (var queryParam in queryParameters)
                foreach (var parameter in queryParam.GetParameters())
                    queryDefinition.WithParameter(parameter.Key, parameter.Value);

            FeedIterator<DensityMeter> query = container.GetItemQueryIterator<DensityMeter>(queryDefinition);
            DensityMeter result = new DensityMeter();
            while (query.HasMoreResults)
            {
                // Each pass takes the first item of that page and the loop stops once one is found,
                // so a later empty page cannot undo a match. If no page holds one, the result is
                // null; if no page is read at all, the blank DensityMeter built above is returned.
                result = (await query.ReadNextAsync()).FirstOrDefault();
                if (result != null)
                {
                    break;
                }
            }

            return result;
        }
        catch (CosmosException ex)
        {
            // Only NotFound becomes null; the bare throw keeps the original stack trace for every
            // other status.
            if (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            throw;
        }
    }

    public async Task<DensityMeter> CreateDensityMeterAsync(DensityMeter densityMeter, string minsUnitId)
    {
        try
        {
            // Trimming comes before the timestamps; CreatedAt and UpdatedAt then start with the
            // same value.
            densityMeter.SetTrim();
            densityMeter.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
            densityMeter.UpdatedAt = densityMeter.CreatedAt;
            // minsUnitId serves as both the document id and the partition key value; a missing
            // unit throws NotFound here, which returns null below.
            var response = await container.ReadItemAsync<Model.MinsUnit.MinsUnit>(minsUnitId, new PartitionKey(minsUnitId));
            // Copying Id into MinsUnitId makes the partition key passed to the replace match the
            // one used for the read.
            response.Resource.MinsUnitId = response.Resource.Id;
            // Whatever meter the unit already held is overwritten, so a second create replaces the
            // first meter.
            response.Resource.DensityMeter = densityMeter;
            await container.ReplaceItemAsync<Model.MinsUnit.MinsUnit>(response, response.Resource.Id, new PartitionKey(response.Resource.MinsUnitId));

            // The caller's own object is returned with its new timestamps, not the document the
            // server stored.
            return densityMeter;
        }
        catch (CosmosException ex)
        {
            if (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }

            throw;
        }
    }

    public async Task<DensityMeter> EditDensityMeterAsync(DensityMeter densityMeter, string minsUnitId)
    {
        try
        {
            densityMeter.SetTrim();
            // Only UpdatedAt is stamped; CreatedAt keeps whatever the incoming object carries,
            // because the whole meter is replaced.
            densityMeter.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
            var response = await container.ReadItemAsync<Model.MinsUnit.MinsUnit>(minsUnitId, new PartitionKey(minsUnitId));
            response.Resource.MinsUnitId = response.Resource.Id;
            response.Resource.DensityMeter = densityMeter;
            await container.ReplaceItemAsync<Model.MinsUnit.MinsUnit>(response, response.Resource.Id, new PartitionKey(response.Resource.MinsUnitId));

            return densityMeter;
        }
        catch (CosmosException ex)
        {
            if (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }

            throw;
        }
    }

    public async Task<List<DensityMeterMaintenanceRecord>> GetDensityMeterMaintenanceHistoryAsync(string minsUnitId)
    {
        try
        {
            var queryParameters = new List<IQueryParameter>
            {
               new MinsUnitTypeQueryParameter("densityMeterMaintenanceRecord"),
               new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
            };
            // Reads whole documents, relying on the Type filter to keep unit documents out of the
            // results.
            StringBuilder sb = new StringBuilder("SELECT * FROM MinsUnit");

            if (queryParameters.Count > 0)
            {
                sb.Append(" WHERE ")
                    .Append(queryParameters[0].GetQuery());

                for (int i = 1; i < queryParameters.Count; i++)
                    sb.Append(" AND ")
                        .Append(queryParameters[i].GetQuery());
            }

            QueryDefinition queryDefinition = new QueryDefinition(sb.ToString());
            foreach (var queryParam in queryParameters)
                foreach (var parameter in queryParam.GetParameters())
                    queryDefinition.WithParameter(parameter.Key, parameter.Value);

            FeedIterator<DensityMeterMaintenanceRecord> query = container.GetItemQueryIterator<DensityMeterMaintenanceRecord>(queryDefinition);
            List<DensityMeterMaintenanceRecord> result = new List<DensityMeterMaintenanceRecord>();
            while (query.HasMoreResults)
            {
                // An empty page adds nothing, so a unit with no records yields an empty list
                // rather than null.
                result.AddRange(await query.ReadNextAsync());
                // Re-sorting after each page keeps the list newest first by RecordedOn. For
                // example, records at 100, 300 and 200 come out as 300, 200, 100.
                result = result.OrderByDescending(o => o.RecordedOn).ToList();
            }

            return result;
        }
        catch (CosmosException ex)
        {
            if (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            throw;
        }
    }

    public async Task<DensityMeterMaintenanceRecord> GetDensityMeterMaintenanceHistoryByIdAsync(string id)
    {
        try
        {
            var queryParameters = new List<IQueryParameter>
            {
               new MinsUnitTypeQueryParameter("densityMeterMaintenanceRecord"),
               new MinsUnitIdQueryParameter(id)
            };
            // Filters by record id and Type only, with no partition key, so the query may run
            // across every unit's partition.
            StringBuilder sb = new StringBuilder("SELECT * FROM MinsUnit");

            if (queryParameters.Count > 0)
            {
                sb.Append(" WHERE ")
                    .Append(queryParameters[0].GetQuery());

                for (int i = 1; i < queryParameters.Count; i++)
                    sb.Append(" AND ")
                        .Append(queryParameters[i].GetQuery());
            }

            QueryDefinition queryDefinition = new QueryDefinition(sb.ToString());
            foreach (var queryParam in queryParameters)
                foreach (var parameter in queryParam.GetParameters())
                    queryDefinition.WithParameter(parameter.Key, parameter.Value);

            FeedIterator<DensityMeterMaintenanceRecord> query = container.GetItemQueryIterator<DensityMeterMaintenanceRecord>(queryDefinition);
            // As with the meter query, this is null when no page holds the record and a blank
            // record when no page is read.
            DensityMeterMaintenanceRecord result = new DensityMeterMaintenanceRecord();
            while (query.HasMoreResults)
            {
                result = (await query.ReadNextAsync()).FirstOrDefault();
                if (result != null)
                {
                    break;
                }
            }

            return result;
        }
        catch (CosmosException ex)
        {
            if (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            throw;
        }
    }

    public async Task<DensityMeterMaintenanceRecord> CreateDensityMeterAsyncMaintenanceHistoryAsync(DensityMeterMaintenanceRecord maintenanceRecord)
    {
        try
        {
            maintenanceRecord.SetTrim();
            // The server's clock always replaces any RecordedOn the caller set.
            maintenanceRecord.RecordedOn = DateTime.UtcNow.ToUnixTimestamp();
            // Setting Type is what lets the two history queries, which filter on this value, find
            // the record.
            maintenanceRecord.Type = "densityMeterMaintenanceRecord";
            // The record is stored in its unit's partition; an id that already exists raises a
            // Conflict, which is rethrown.
            var response = await container.CreateItemAsync(maintenanceRecord, new PartitionKey(maintenanceRecord.MinsUnitId));
            // Unlike the meter writes, this returns the server's stored copy of the record.
            return response.Resource;
        }
        catch (CosmosException ex)
        {
            if (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            throw;
        }
    }
}
