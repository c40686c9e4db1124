/*
 * Stores MinsUnit documents and their maintenance records in one Cosmos container, "MinsUnit", and
 * tells them apart by a type field of "minsUnit" or "minsUnitMaintenanceRecord". Units and
 * maintenance records are both partitioned by their MinsUnitId, so a unit's records sit in the
 * same partition as the unit. Writes first trim the object with SetTrim, then stamp Unix
 * timestamps and set type before sending it. Maintenance lookups build parameterized SQL from
 * IQueryParameter objects, and every query drains all iterator pages. A NotFound error becomes
 * null on the read and maintenance calls; other Cosmos errors are rethrown.
 */
using System.Net;
using System.Text;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.MinsUnits;
using Zaldetor.Model.MinsUnit;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.MinsUnits;

public class CosmosMinsUnitContainerService : ICosmosMinsUnitContainerService
{
    private readonly Container container;

    public CosmosMinsUnitContainerService(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "MinsUnit");
    }

    /// <summary>
    /// The type filter is needed because maintenance records live in the same container and would
    /// otherwise be returned as units.
    /// </summary>
    public async Task<List<Model.MinsUnit.MinsUnit>> GetAllMinsUnitsAsync()
    {
        var query = container.GetItemQueryIterator<Model.MinsUnit.MinsUnit>(new QueryDefinition("SELECT * FROM MinsUnit WHERE MinsUnit.type = @type")
            .WithParameter("@type", "minsUnit"));
        var results = new List<Model.MinsUnit.MinsUnit>();
        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        // Sorted once all pages are read, so the list is newest first across pages.
        return results.OrderByDescending(o => o.UpdatedAt).ToList();
    }
        
    public async Task<Model.MinsUnit.MinsUnit> CreateMinsUnitAsync(Model.MinsUnit.MinsUnit minsUnit)
    {
        minsUnit.SetTrim();
        // Type is set here, not by the caller, so GetAllMinsUnitsAsync's "minsUnit" filter always
        // matches newly created units.
        minsUnit.Type = "minsUnit";
        minsUnit.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
        minsUnit.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        // The partition key is MinsUnitId, so GetMinsUnitAsync can find this item only when Id and
        // MinsUnitId hold the same value.
        var response = await container.CreateItemAsync(minsUnit, new PartitionKey(minsUnit.MinsUnitId));
        return response.Resource;
    }

    public async Task<Model.MinsUnit.MinsUnit> EditMinsUnitAsync(Model.MinsUnit.MinsUnit minsUnit)
    {
        minsUnit.SetTrim();
        minsUnit.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        // Replace needs the item's existing partition, so MinsUnitId must not change between
        // create and edit; a missing item raises a CosmosException, which is not caught here.
        var response = await container.ReplaceItemAsync(minsUnit, minsUnit.Id, new PartitionKey(minsUnit.MinsUnitId));
        return response.Resource;
    }
        
    public async Task<Model.MinsUnit.MinsUnit> GetMinsUnitAsync(string id)
    {
        try
        {
            // The id doubles as the partition key value, matching the MinsUnitId-based
            // partitioning used on create.
            ItemResponse<Model.MinsUnit.MinsUnit>? response = await container.ReadItemAsync<Model.MinsUnit.MinsUnit>(id, new PartitionKey(id));
            return response;
        }
        catch (CosmosException e)
        {
            if (e.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            throw;
        }
    }
        
    public async Task<List<MinsUnitMaintenanceRecord>?> GetMinsUnitMaintenanceHistoryAsync(string minsUnitId)
    {
        try
        {
            // Each IQueryParameter gives a condition via GetQuery and its name/value pairs via
            // GetParameters; the two lists must agree on parameter names.
            var queryParameters = new List<IQueryParameter>
            {
                new MinsUnitMaintenanceRecordTypeQueryParameter("minsUnitMaintenanceRecord"),
                new MinsUnitMaintenanceRecordMinsUnitIdQueryParameter(minsUnitId),
            };
            var queryBuilder = new StringBuilder("SELECT * FROM MinsUnit");
            // Conditions are joined with AND, so a type plus a unit id gives "SELECT * FROM
            // MinsUnit WHERE <type cond> AND <id cond>".
            if (queryParameters.Count > 0)
            {
                queryBuilder.Append(" WHERE ");

                queryBuilder.Append(queryParameters[0].GetQuery());

                for (var i = 1; i < queryParameters.Count; i++)
                {
                    queryBuilder.Append(" AND ");
                    queryBuilder.Append(queryParameters[i].GetQuery());
                }
            }
            var queryDefinition = new QueryDefinition(queryBuilder.ToString());

            // Values are bound as parameters rather than pasted into the SQL text.
            foreach (var queryParameter in queryParameters)
            {
                foreach (var parameterPair in queryParameter.GetParameters())
                {
                    queryDefinition.WithParameter(parameterPair.Key, parameterPair.Value);
                }
            }
            var query = container.GetItemQueryIterator<MinsUnitMaintenanceRecord>(queryDefinition);
            var results = new List<MinsUnitMaintenanceRecord>();
            while (query.HasMoreResults)
            {
                // The accumulated list is re-sorted after each page, so after the last page the
                // whole result is newest RecordedOn first.
                var response = await query.ReadNextAsync();
                results.AddRange(response.ToList());
        
                //To Sort the records order by latest 
                results = results.OrderByDescending(o => o.RecordedOn).ToList();
            }
        
            return results;   
        }
        catch (CosmosException e)
        {
            if (e.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }

            throw;
        }
    }

    public async Task<MinsUnitMaintenanceRecord?> GetMinsUnitMaintenanceHistoryByIdAsync(string id)
    {
        try
        {
            var queryParameters = new List<IQueryParameter>
            {
                new MinsUnitMaintenanceRecordTypeQueryParameter("minsUnitMaintenanceRecord"),
                new MinsUnitIdQueryParameter(id),
            };
            var queryBuilder = new StringBuilder("SELECT * FROM MinsUnit");
            if (queryParameters.Count > 0)
            {
                queryBuilder.Append(" WHERE ");

                queryBuilder.Append(queryParameters[0].GetQuery());

                for (var i = 1; i < queryParameters.Count; i++)
                {
                    queryBuilder.Append(" AND ");
                    queryBuilder.Append(queryParameters[i].GetQuery());
                }
            }
            var queryDefinition = new QueryDefinition(queryBuilder.ToString());

            foreach (var queryParameter in queryParameters)
            {
                foreach (var parameterPair in queryParameter.GetParameters())
                {
                    queryDefinition.WithParameter(parameterPair.Key, parameterPair.Value);
                }
            }
            var query = container.GetItemQueryIterator<MinsUnitMaintenanceRecord>(queryDefinition);
            // If the iterator yields no pages, this empty record is returned; if every page is
            // empty, FirstOrDefault leaves null.
            var maintenanceRecord = new MinsUnitMaintenanceRecord();
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                // The loop stops at the first match, so an empty later page cannot undo it.
                maintenanceRecord = response.FirstOrDefault();
                if (maintenanceRecord != null)
                {
                    break;
                }
            }
        
            return maintenanceRecord;   
        }
        catch (CosmosException e)
        {
            if (e.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }

            throw;
        }
    }

    public async Task<MinsUnitMaintenanceRecord?> CreateMinsUnitAsyncMaintenanceHistoryAsync(
        MinsUnitMaintenanceRecord maintenanceRecord)
    {
        try
        {
            maintenanceRecord.SetTrim();
            // RecordedOn is overwritten with the current time, so any value the caller set is
            // ignored and the record sorts as newest.
            maintenanceRecord.RecordedOn = DateTime.UtcNow.ToUnixTimestamp();
            maintenanceRecord.Type = "minsUnitMaintenanceRecord";
            // Partitioning by MinsUnitId places the record alongside its unit.
            var response =
                await container.CreateItemAsync(maintenanceRecord, new PartitionKey(maintenanceRecord.MinsUnitId));
            return response.Resource;
        }
        catch (CosmosException e)
        {
            if (e.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }

            throw;
        }
    }

}
