/*
 * Reads and writes neutron generator data held inside MinsUnit documents of one Cosmos container,
 * and keeps maintenance records as separate documents in that same container, marked by a type
 * value. The generator read and both maintenance lookups build SQL text by joining each query
 * parameter's fragment with AND, then bind each parameter's name and value pairs onto the
 * QueryDefinition. Create and edit both read the whole MinsUnit document by id, swap in the
 * embedded generator, and write the document back. Every method turns a Cosmos NotFound into a
 * null result and rethrows any other Cosmos error.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.MinsUnits;
using Zaldetor.CosmosDB.Query.Neutrons;
using Zaldetor.Model.MinsUnit.Neutrons;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.MinsUnits;

public class CosmosNeutronGeneratorContainerService : ICosmosNeutronGeneratorContainerService
{
    /// <summary>
    /// The one container every method uses; generators and maintenance records share it.
    /// </summary>
    private readonly Container container;

    public CosmosNeutronGeneratorContainerService(CosmosClient dbClient,
        string databaseName)
    {
        this.container = dbClient.GetContainer(databaseName, "MinsUnit");
    }

    public async Task<NeutronGenerator?> GetNeutronGeneratorAsync(string id, string minsUnitId)
    {
        try
        {
            List<IQueryParameter> parameters = new()
            {
                new NeutronGeneratorIdQueryParameter(id),
                new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
            };

            // Projects the MinsUnit document id under the name minsUnit, next to the embedded
            // generator's fields, so each row maps onto a NeutronGenerator.
            var query = new StringBuilder("SELECT" +
                "(SELECT MinsUnit.id FROM MinsUnit) as minsUnit, " +
                " neutronGenerator.id, neutronGenerator.maker, neutronGenerator.model, neutronGenerator.serial, neutronGenerator.year, neutronGenerator.createdAt, neutronGenerator.updatedAt " +
                "FROM MinsUnit JOIN MinsUnit.neutronGenerator neutronGenerator");

            // The first fragment follows WHERE and each later one follows AND, so with the two
            // parameters above the text ends as "WHERE <id filter> AND <minsUnitId filter>".
            if (parameters.Count > 0)
            {
                query.Append(" WHERE ").Append(parameters[0].GetQuery());

                for (int i = 1; i < parameters.Count; i++)
                {
                    query.Append(" AND ").Append(parameters[i].GetQuery());
                }
            }

            var definition = new QueryDefinition(query.ToString());

            // The fragments only name parameters; their values are bound here, outside the SQL
            // text.
            foreach (var queryParameter in parameters)
            {
                foreach (var param in queryParameter.GetParameters())
                {
                    definition.WithParameter(param.Key, param.Value);
                }
            }

            var iterator = container.GetItemQueryIterator<NeutronGenerator>(definition);
            NeutronGenerator neutronGenerator = new();

            // The result is the first row of the first page that has one, and null if no page
            // does.
            while (iterator.HasMoreResults)
            {
                // A page may come back empty, so the loop keeps reading until a page yields a row
                // or the iterator runs out.
                neutronGenerator = (await iterator.ReadNextAsync()).FirstOrDefault();
                if (neutronGenerator != null)
                {
                    break;
                }
            }

            return neutronGenerator;
        }
        catch (CosmosException ex)
        {
            // A missing container or document yields null, and the bare throw rethrows any other
            // status with its stack intact.
            if (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }

            throw;
        }
    }

    public async Task<NeutronGenerator> CreateNeutronGeneratorAsync(NeutronGenerator neutronGenerator, string minsUnitId)
    {
        try
        {
            neutronGenerator.SetTrim();

            // CreatedAt and UpdatedAt get the same value, so a new generator starts with no edit
            // time after its creation time.
            neutronGenerator.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
            neutronGenerator.UpdatedAt = neutronGenerator.CreatedAt;

            PartitionKey partition = new(minsUnitId);
            // The document id is also passed as its partition key, so this read finds the MinsUnit
            // only if its partition value equals its id; if none is found, the NotFound is caught
            // below and null is returned.
            var minsUnitResponse = await container.ReadItemAsync<Model.MinsUnit.MinsUnit>(minsUnitId, partition);
            // MinsUnitId is copied from Id and then used as the partition key of the write, so the
            // replace targets the partition the read came from: id "mu-1" is read from "mu-1" and
            // written back to "mu-1".
            minsUnitResponse.Resource.MinsUnitId = minsUnitResponse.Resource.Id;
            // Any generator already embedded is overwritten whole; the document's other fields go
            // back as they were read.
            minsUnitResponse.Resource.NeutronGenerator = neutronGenerator;
            await container.ReplaceItemAsync(minsUnitResponse.Resource, minsUnitResponse.Resource.Id, new PartitionKey(minsUnitResponse.Resource.MinsUnitId));
            return neutronGenerator;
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

    public async Task<NeutronGenerator?> EditNeutronGeneratorAsync(NeutronGenerator neutronGenerator, string minsUnitId)
    {
        try
        {
            neutronGenerator.SetTrim();

            // Only UpdatedAt is stamped; CreatedAt is whatever the caller's object holds, because
            // the stored generator is replaced whole by this object.
            neutronGenerator.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();

            PartitionKey partition = new(minsUnitId);
            var minsUnitResponse = await container.ReadItemAsync<Model.MinsUnit.MinsUnit>(minsUnitId, partition);
            minsUnitResponse.Resource.MinsUnitId = minsUnitResponse.Resource.Id;
            minsUnitResponse.Resource.NeutronGenerator = neutronGenerator;
            await container.ReplaceItemAsync(minsUnitResponse.Resource, minsUnitResponse.Resource.Id, new PartitionKey(minsUnitResponse.Resource.MinsUnitId));
            return neutronGenerator;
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

    public async Task<List<NeutronGeneratorMaintenanceRecord>?> GetNeutronGeneratorMaintenanceHistoryAsync(string minsUnitId)
    {
        try
        {
            // The type value matches what the create method stamps on new records, so only
            // maintenance records of this MinsUnit are selected.
            List<IQueryParameter> parameters = new()
            {
                new MinsUnitTypeQueryParameter("ngMaintenanceRecord"),
                new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
            };

            // SELECT * returns whole documents, each deserialized as a maintenance record.
            var query = new StringBuilder("SELECT * FROM MinsUnit");

            if (parameters.Count > 0)
            {
                query.Append(" WHERE ").Append(parameters[0].GetQuery());

                for (int i = 1; i < parameters.Count; i++)
                {
                    query.Append(" AND ").Append(parameters[i].GetQuery());
                }
            }

            var definition = new QueryDefinition(query.ToString());

            foreach (var queryParameter in parameters)
            {
                foreach (var param in queryParameter.GetParameters())
                {
                    definition.WithParameter(param.Key, param.Value);
                }
            }

            var iterator = container.GetItemQueryIterator<NeutronGeneratorMaintenanceRecord>(definition);
            List<NeutronGeneratorMaintenanceRecord> maintenanceRecords = new();

            while (iterator.HasMoreResults)
            {
                maintenanceRecords.AddRange(await iterator.ReadNextAsync());
                // The whole list is re-sorted after each page, newest RecordedOn first; pages [5,
                // 9] then [7] give [9, 5] and then [9, 7, 5], the same order as one sort at the
                // end.
                maintenanceRecords = maintenanceRecords.OrderByDescending(o => o.RecordedOn).ToList();
            }

            // No matching records give an empty list; null comes only from a NotFound.
            return maintenanceRecords;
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

    public async Task<NeutronGeneratorMaintenanceRecord?> GetNeutronGeneratorMaintenanceHistoryByIdAsync(string id)
    {
        try
        {
            // Filters by type and document id only; no partition key is set in request options, so
            // the query runs across partitions.
            List<IQueryParameter> parameters = new()
            {
                new MinsUnitTypeQueryParameter("ngMaintenanceRecord"),
                new MinsUnitIdQueryParameter(id)
            };

            var query = new StringBuilder("SELECT * FROM MinsUnit");

            if (parameters.Count > 0)
            {
                query.Append(" WHERE ").Append(parameters[0].GetQuery());

                for (int i = 1; i < parameters.Count; i++)
                {
                    query.Append(" AND ").Append(parameters[i].GetQuery());
                }
            }

            var definition = new QueryDefinition(query.ToString());

            foreach (var queryParameter in parameters)
            {
                foreach (var param in queryParameter.GetParameters())
                {
                    definition.WithParameter(param.Key, param.Value);
                }
            }

            var iterator = container.GetItemQueryIterator<NeutronGeneratorMaintenanceRecord>(definition);
            NeutronGeneratorMaintenanceRecord maintenanceRecord = new();

            // As with the generator lookup, the result comes from the first page that holds a
            // match, so it is null only if no page does.
            while (iterator.HasMoreResults)
            {
                maintenanceRecord = (await iterator.ReadNextAsync()).FirstOrDefault();
                if (maintenanceRecord != null)
                {
                    break;
                }
            }

            return maintenanceRecord;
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

    public async Task<NeutronGeneratorMaintenanceRecord?> CreateNeutronGeneratorMaintenanceHistoryAsync(NeutronGeneratorMaintenanceRecord maintenanceRecord)
    {
        try
        {
            maintenanceRecord.SetTrim();

            // RecordedOn is always stamped here, replacing any value the caller set, and it is the
            // field the history list sorts on.
            maintenanceRecord.RecordedOn = DateTime.UtcNow.ToUnixTimestamp();
            // Sets the same literal both history queries filter on, so the new record is visible
            // to them.
            maintenanceRecord.Type = "ngMaintenanceRecord";

            // The record's MinsUnitId is the partition key, which puts it in its MinsUnit's
            // partition; an id clash raises a Conflict, which is rethrown below because it is not
            // NotFound.
            var createdRecord = await container.CreateItemAsync(maintenanceRecord, new PartitionKey(maintenanceRecord.MinsUnitId));

            // Returns the record as the service stored it, not the caller's object.
            return createdRecord.Resource;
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
