/*
 * Stores and reads GPS data for units in the one Cosmos container named "MinsUnit". The GPS object
 * is embedded in its unit's document, while maintenance records are separate documents in the same
 * container, marked with the type "gpsMaintenanceRecord". Queries are built from IQueryParameter
 * objects: each one adds a filter fragment to the SQL text and supplies named values bound to the
 * QueryDefinition. Writes read the whole unit document by id, using that id as its partition key
 * too, then replace it. A CosmosException with status NotFound becomes a null result.
 */
using System.Net;
using System.Text;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.GPSs;
using Zaldetor.CosmosDB.Query.MinsUnits;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.MinsUnit.GPSs;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.MinsUnits;

public class CosmosGPSContainerService : ICosmosGPSContainerService
{
    /// <summary>
    /// Resolved once in the constructor and shared by every method; only the database name varies,
    /// since the container name is fixed.
    /// </summary>
    private readonly Container container;

    public CosmosGPSContainerService(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "MinsUnit");
    }

    /// <summary>
    /// Joins each unit document to its embedded gps object and projects the unit id as minsUnit
    /// alongside the gps fields, filtered on both the GPS id and the unit id.
    /// </summary>
    public async Task<GPS?> GetGPSAsync(string id, string minsUnitId)
    {
        try
        {
            List<IQueryParameter> queryParameters = new()
            {
                new GPSIdQueryParameter(id),
                new MinsUnitMinsUnitIdQueryParameter(minsUnitId),
            };

            StringBuilder queryText = new(
                "SELECT(SELECT MinsUnit.id FROM MinsUnit) as minsUnit,  gps.id, gps.maker, gps.model, gps.serial, gps.year, gps.createdAt, gps.updatedAt FROM MinsUnit JOIN MinsUnit.gps gps");

            // The first fragment follows WHERE and the rest are joined with AND, so two parameters
            // give "WHERE <a> AND <b>"; with the fixed list of two the branch is always taken.
            if (queryParameters.Count > 0)
            {
                queryText.Append(" WHERE ").Append(queryParameters[0].GetQuery());

                for (var i = 1; i < queryParameters.Count; i++)
                {
                    queryText.Append(" AND ").Append(queryParameters[i].GetQuery());
                }
            }

            QueryDefinition queryDefinition = new(queryText.ToString());

            // Values are bound only after the text is complete; each parameter name must match a
            // placeholder that its own fragment wrote.
            foreach (IQueryParameter queryParameter in queryParameters)
            {
                foreach (KeyValuePair<string, object> parameter in queryParameter.GetParameters())
                {
                    queryDefinition.WithParameter(parameter.Key, parameter.Value);
                }
            }

            FeedIterator<GPS> query = container
                .GetItemQueryIterator<GPS>(queryDefinition);

            var item = new GPS();

            // FirstOrDefault gives null for an empty page, so reading continues until a page
            // yields an item or the pages run out, leaving null. If the iterator reports no pages
            // at all, the freshly constructed GPS is returned.
            while (query.HasMoreResults)
            {
                item = (await query.ReadNextAsync()).FirstOrDefault();
                if (item != null)
                {
                    break;
                }
            }

            return item;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    public async Task<GPS> CreateGPSAsync(GPS gps, string minsUnitId)
    {
        // CreatedAt and UpdatedAt share one Unix timestamp, so a new GPS starts with equal values.
        gps.SetTrim();
        gps.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
        gps.UpdatedAt = gps.CreatedAt;

        try
        {
            // The unit id serves as both item id and partition key, so the unit document must be
            // partitioned on its own id.
            var minsUnit = (await container.ReadItemAsync<MinsUnit>(minsUnitId, new PartitionKey(minsUnitId))).Resource;

            // Copying Id into MinsUnitId keeps the partition key value in the body equal to the
            // key passed to ReplaceItemAsync.
            minsUnit.MinsUnitId = minsUnit.Id;
            // Any GPS already on the unit is overwritten whole.
            minsUnit.GPS = gps;

            await container.ReplaceItemAsync(minsUnit, minsUnit.Id, new PartitionKey(minsUnit.MinsUnitId));

            return gps;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    /// <summary>
    /// Works like CreateGPSAsync but refreshes only UpdatedAt; because the stored GPS is replaced
    /// whole, the caller must carry CreatedAt on the object or it is lost.
    /// </summary>
    public async Task<GPS> EditGPSAsync(GPS gps, string minsUnitId)
    {
        gps.SetTrim();
        gps.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();

        try
        {
            var minsUnit = (await container.ReadItemAsync<MinsUnit>(minsUnitId, new PartitionKey(minsUnitId))).Resource;

            minsUnit.MinsUnitId = minsUnit.Id;
            minsUnit.GPS = gps;

            await container.ReplaceItemAsync(minsUnit, minsUnit.Id, new PartitionKey(minsUnit.MinsUnitId));

            return gps;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    /// <summary>
    /// Collects every maintenance record document whose unit id matches, across all result pages.
    /// </summary>
    public async Task<List<GPSMaintenanceRecord>> GetGPSMaintenanceHistoryAsync(string minsUnitId)
    {
        try
        {
            List<IQueryParameter> queryParameters = new()
            {
                new MinsUnitTypeQueryParameter("gpsMaintenanceRecord"),
                new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
            };

            StringBuilder queryText = new("SELECT * FROM MinsUnit");

            if (queryParameters.Count > 0)
            {
                queryText.Append(" WHERE ").Append(queryParameters[0].GetQuery());

                for (var i = 1; i < queryParameters.Count; i++)
                {
                    queryText.Append(" AND ").Append(queryParameters[i].GetQuery());
                }
            }

            QueryDefinition queryDefinition = new(queryText.ToString());

            foreach (IQueryParameter queryParameter in queryParameters)
            {
                foreach (KeyValuePair<string, object> parameter in queryParameter.GetParameters())
                {
                    queryDefinition.WithParameter(parameter.Key, parameter.Value);
                }
            }

            FeedIterator<GPSMaintenanceRecord> query = container
                .GetItemQueryIterator<GPSMaintenanceRecord>(queryDefinition);

            var list = new List<GPSMaintenanceRecord>();

            while (query.HasMoreResults)
            {
                list.AddRange(await query.ReadNextAsync());

                // The whole list is re-sorted after each page, so the final order is newest
                // RecordedOn first across all pages.
                list = list.OrderByDescending(o => o.RecordedOn).ToList();
            }

            return list;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    public async Task<GPSMaintenanceRecord> GetGPSMaintenanceHistoryByIdAsync(string id)
    {
        try
        {
            // Filters on record type and document id only, with no unit id, so a record is found
            // whichever unit it belongs to.
            List<IQueryParameter> queryParameters = new()
            {
                new MinsUnitTypeQueryParameter("gpsMaintenanceRecord"),
                new MinsUnitIdQueryParameter(id),
            };

            StringBuilder queryText = new("SELECT * FROM MinsUnit");

            if (queryParameters.Count > 0)
            {
                queryText.Append(" WHERE ").Append(queryParameters[0].GetQuery());

                for (var i = 1; i < queryParameters.Count; i++)
                {
                    queryText.Append(" AND ").Append(queryParameters[i].GetQuery());
                }
            }

            QueryDefinition queryDefinition = new(queryText.ToString());

            foreach (IQueryParameter queryParameter in queryParameters)
            {
                foreach (KeyValuePair<string, object> parameter in queryParameter.GetParameters())
                {
                    queryDefinition.WithParameter(parameter.Key, parameter.Value);
                }
            }

            FeedIterator<GPSMaintenanceRecord> query = container
                .GetItemQueryIterator<GPSMaintenanceRecord>(queryDefinition);

            var item = new GPSMaintenanceRecord();

            while (query.HasMoreResults)
            {
                item = (await query.ReadNextAsync()).FirstOrDefault();
                if (item != null)
                {
                    break;
                }
            }

            return item;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    public async Task<GPSMaintenanceRecord> CreateGPSMaintenanceHistoryAsync(GPSMaintenanceRecord maintenanceRecord)
    {
        try
        {
            // RecordedOn is stamped here, overriding any value the caller set, and Type is forced
            // so the history queries above match the new document.
            maintenanceRecord.SetTrim();
            maintenanceRecord.RecordedOn = DateTime.UtcNow.ToUnixTimestamp();
            maintenanceRecord.Type = "gpsMaintenanceRecord";

            // The partition key comes from the caller's MinsUnitId; only NotFound is caught, so
            // other failures such as a conflicting id reach the caller.
            var response = await container.CreateItemAsync(maintenanceRecord, new PartitionKey(maintenanceRecord.MinsUnitId));

            return response.Resource;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }
}
