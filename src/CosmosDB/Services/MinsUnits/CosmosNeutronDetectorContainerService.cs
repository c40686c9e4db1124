using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query.MinsUnits;
using Zaldetor.CosmosDB.Query.Neutrons;
using Zaldetor.Model.MinsUnit.Neutrons;
using Microsoft.Azure.Cosmos;
using System.Text;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public class CosmosNeutronDetectorContainerService : ICosmosNeutronDetectorContainerService
    {
        private readonly Container container;

        #region Constructor(s)
        /// <summary>
        /// Creates a new instance of <see cref="CosmosNeutronDetectorContainerService"/> for
        /// Cosmos DB with SQL Container. This constructor
        /// is used by Dependency Injection.
        /// </summary>
        /// <param name="dbClient">Database client instance.</param>
        /// <param name="databaseName">Name of the database.</param>
        public CosmosNeutronDetectorContainerService(CosmosClient dbClient, string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "MinsUnit");
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns a single <see cref="NeutronDetector"/> object from a MINS Unit.
        /// </summary>
        /// <param name="id">ID of the Neutron Detector object to return.</param>
        /// <param name="minsUnitId">ID of the MINS Unit.</param>
        /// <returns>A <see cref="NeutronDetector"/> instance or <c>null</c>
        /// if instance is not found.</returns>
        public async Task<NeutronDetector> GetNeutronDetectorAsync(
            string id,
            string minsUnitId)
        {
            try
            {
                var parameters = new List<CosmosDB.Query.IQueryParameter>()
                {
                    new NeutronDetectorIdQueryParameter(id),
                    new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
                };

                // The JOIN flattens the embedded neutronDetector object, and the subquery projects
                // the owning unit's id as minsUnit. Only these listed fields are returned.
                var sql = new StringBuilder(@"SELECT
                                         (
                                             SELECT MinsUnit.id
                                             FROM MinsUnit
                                         ) as minsUnit, 
                                         neutronDetector.id,
                                         neutronDetector.maker,
                                         neutronDetector.model,
                                         neutronDetector.serial,
                                         neutronDetector.year,
                                         neutronDetector.createdAt,
                                         neutronDetector.updatedAt
                                     FROM MinsUnit 
                                     JOIN 
                                        MinsUnit.neutronDetector  neutronDetector");

                // The parameter list above always holds two items, so this branch always runs. It
                // produces "WHERE first AND second", with each clause supplied by its query
                // parameter object.
                if (parameters.Count > 0)
                {
                    sql.Append(" WHERE ").Append(parameters[0].GetQuery());

                    for (var i = 1; i < parameters.Count; i++)
                    {
                        sql.Append(" AND ").Append(parameters[i].GetQuery());
                    }
                }

                // Values are bound as query parameters instead of being concatenated into the SQL
                // text, so the ids never become part of the statement itself.
                var queryDef = new QueryDefinition(sql.ToString());

                foreach (var parameter in parameters)
                {
                    foreach (var p in parameter.GetParameters())
                    {
                        queryDef.WithParameter(p.Key, p.Value);
                    }
                }

                var query = container.GetItemQueryIterator<NeutronDetector>(queryDef);

                // This placeholder is returned only when the iterator yields no page at all;
                // otherwise the loop below replaces it.
                var neutronDetector = new NeutronDetector();

                while (query.HasMoreResults)
                {
                    // The result is the first item of the first page that has one; the loop then
                    // stops. If the query matches nothing, the page is empty and FirstOrDefault
                    // yields null, replacing the placeholder created above.
                    neutronDetector = (await query.ReadNextAsync()).FirstOrDefault();
                    if (neutronDetector != null)
                    {
                        break;
                    }
                }

                return neutronDetector;
            }
            catch (CosmosException exception)
            {
                if (exception.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }
        }

        /// <summary>
        /// Creates a new <see cref="NeutronDetector"/> instance for a specified MINS Unit.
        /// </summary>
        /// <param name="neutronDetector">A <see cref="NeutronDetector"/> instance with information
        /// about the Neutron Detector.</param>
        /// <param name="minsUnitId">ID of the MINS Unit to update.</param>
        /// <returns>A <see cref="NeutronDetector"/> instance.</returns>
        public async Task<NeutronDetector> CreateNeutronDetectorAsync(NeutronDetector neutronDetector, string minsUnitId)
        {
            try
            {
                // Strings are trimmed before the timestamps are set and before saving, so stored
                // values never keep surrounding whitespace.
                neutronDetector.SetTrim();
                // Timestamps are Unix values taken from UTC. On create, UpdatedAt equals
                // CreatedAt, so the two differ only after an edit.
                neutronDetector.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
                neutronDetector.UpdatedAt = neutronDetector.CreatedAt;


                // The unit id doubles as its partition key. If no unit with this id exists, the
                // read throws NotFound, and the method returns null without writing anything.
                ItemResponse<Model.MinsUnit.MinsUnit> minsUnitResponse = await container.ReadItemAsync<Model.MinsUnit.MinsUnit>(
                                                                                            minsUnitId, new PartitionKey(minsUnitId));

                // MinsUnitId is copied from the document id so the partition key passed to the
                // replace below equals the key used for the read. The replace targets the same
                // document that was just read.
                minsUnitResponse.Resource.MinsUnitId = minsUnitResponse.Resource.Id;
                // The detector is stored embedded in the unit document, so this replaces any
                // detector already present rather than adding a second one.
                minsUnitResponse.Resource.NeutronDetector = neutronDetector;


                // The whole unit document is written back, so a change made to it between the read and
                // this replace is overwritten.
                await container.ReplaceItemAsync(minsUnitResponse.Resource,
                    minsUnitResponse.Resource.Id, new PartitionKey(minsUnitResponse.Resource.MinsUnitId));

                return neutronDetector;
            }
            catch (CosmosException exception)
            {
                if (exception.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }
        }


        /// <summary>
        /// Updates a <see cref="NeutronDetector"/> instance for MINS Unit.
        /// </summary>
        /// <param name="neutronDetector">A <see cref="NeutronDetector"/> instance with new information
        /// about the Neutron Detector.</param>
        /// <param name="minsUnitId">ID of the MINS Unit.</param>
        /// <returns>A <see cref="NeutronDetector"/> instance.</returns>
        public async Task<NeutronDetector> EditNeutronDetectorAsync(NeutronDetector neutronDetector, string minsUnitId)
        {
            try
            {
                neutronDetector.SetTrim();
                // CreatedAt is left as supplied by the caller. This method does not re-read the
                // stored value, so a caller that omits CreatedAt writes the default value over it.
                neutronDetector.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();


                // This method does the same read-then-replace as create. It does not check whether
                // the unit already had a detector, so an edit on a unit without one simply adds
                // it.
                ItemResponse<Model.MinsUnit.MinsUnit> minsUnitResponse = await container.ReadItemAsync<Model.MinsUnit.MinsUnit>(
                                                                                            minsUnitId, new PartitionKey(minsUnitId));

                minsUnitResponse.Resource.MinsUnitId = minsUnitResponse.Resource.Id;
                minsUnitResponse.Resource.NeutronDetector = neutronDetector;


                await container.ReplaceItemAsync(minsUnitResponse.Resource,
                    minsUnitResponse.Resource.Id, new PartitionKey(minsUnitResponse.Resource.MinsUnitId));

                return neutronDetector;
            }
            catch (CosmosException exception)
            {
                if (exception.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }
        }


        /// <summary>
        /// Gets all the Neutron Detector Maintenance History Records for a MINS Unit.
        /// </summary>
        /// <param name="minsUnitId">ID of the MINS Unit.</param>
        /// <returns>A list of <see cref="NeutronDetectorMaintenanceRecord" /> objects or <c>null</c>
        /// if the object was not found.</returns>
        public async Task<List<NeutronDetectorMaintenanceRecord>> GetNeutronDetectorMaintenanceHistoryAsync(
                                                                string minsUnitId)
        {
            try
            {

                // Maintenance records share the unit container and are told apart by the type
                // discriminator. Without the type filter, unit documents for the same id would
                // also match.
                var parameters = new List<CosmosDB.Query.IQueryParameter>()
                {
                    new MinsUnitTypeQueryParameter("ndMaintenanceRecord"),
                    new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
                };

                var sql = new StringBuilder(@"SELECT *
                                            FROM MinsUnit");

                if (parameters.Count > 0)
                {
                    sql.Append(" WHERE ").Append(parameters[0].GetQuery());

                    for (var i = 1; i < parameters.Count; i++)
                    {
                        sql.Append(" AND ").Append(parameters[i].GetQuery());
                    }
                }

                var queryDef = new QueryDefinition(sql.ToString());

                foreach (var parameter in parameters)
                {
                    foreach (var p in parameter.GetParameters())
                    {
                        queryDef.WithParameter(p.Key, p.Value);
                    }
                }

                var query = container.GetItemQueryIterator<NeutronDetectorMaintenanceRecord>(queryDef);


                List<NeutronDetectorMaintenanceRecord> neutronDetectorMaintenanceRecordList = new List<NeutronDetectorMaintenanceRecord>();

                while (query.HasMoreResults)
                {
                    neutronDetectorMaintenanceRecordList.AddRange(await query.ReadNextAsync());

                    // The whole accumulated list is re-sorted after every page, so the final order
                    // is newest RecordedOn first across all pages. For example, records stamped
                    // 1700000300, 1700000100 and 1700000200 come back as 300, 200, 100.
                    neutronDetectorMaintenanceRecordList = neutronDetectorMaintenanceRecordList
                                                            .OrderByDescending(o => o.RecordedOn)
                                                            .ToList();
                }

                // If no records match, this returns an empty list rather than null. Null is
                // returned only when the query itself fails with NotFound.
                return neutronDetectorMaintenanceRecordList;
            }
            catch (CosmosException exception)
            {
                if (exception.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }
        }


        /// <summary>
        /// Gets a Neutron Detector Maintenance History Record.
        /// </summary>
        /// <param name="id">ID of the Neutron Detector Maintenance History Record.</param>
        /// <returns>A <see cref="NeutronDetectorMaintenanceRecord" /> instance or 
        /// <c>null</c> if the object is not found.</returns>
        public async Task<NeutronDetectorMaintenanceRecord> GetNeutronDetectorMaintenanceHistoryByIdAsync(string id)
        {
            try
            {

                // This query filters only by type and id, with no partition key, so it runs across
                // partitions. If ids repeat across units, the record returned is the first item of
                // the first page that has one.
                var parameters = new List<CosmosDB.Query.IQueryParameter>()
                {
                    new MinsUnitTypeQueryParameter("ndMaintenanceRecord"),
                    new MinsUnitIdQueryParameter(id),
                };

                var sql = new StringBuilder(@"SELECT *
                                            FROM MinsUnit");

                if (parameters.Count > 0)
                {
                    sql.Append(" WHERE ").Append(parameters[0].GetQuery());

                    for (var i = 1; i < parameters.Count; i++)
                    {
                        sql.Append(" AND ").Append(parameters[i].GetQuery());
                    }
                }

                var queryDef = new QueryDefinition(sql.ToString());

                foreach (var parameter in parameters)
                {
                    foreach (var p in parameter.GetParameters())
                    {
                        queryDef.WithParameter(p.Key, p.Value);
                    }
                }

                var query = container.GetItemQueryIterator<NeutronDetectorMaintenanceRecord>(queryDef);

                var neutronDetectorMaintenanceRecord = new NeutronDetectorMaintenanceRecord();

                while (query.HasMoreResults)
                {
                    neutronDetectorMaintenanceRecord = (await query.ReadNextAsync()).FirstOrDefault();
                    if (neutronDetectorMaintenanceRecord != null)
                    {
                        break;
                    }
                }

                return neutronDetectorMaintenanceRecord;
            }
            catch (CosmosException exception)
            {
                if (exception.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }
        }


        /// <summary>
        /// Creates a new <see cref="NeutronDetectorMaintenanceRecord"/> for the specified Neutron Detector.
        /// </summary>
        /// <param name="maintenanceRecord">A <see cref="NeutronDetectorMaintenanceRecord"/> instance with information
        /// about the Neutron Detector.</param>
        /// <returns>A <see cref="NeutronDetectorMaintenanceRecord"/> instance.</returns>
        public async Task<NeutronDetectorMaintenanceRecord> CreateNeutronDetectorMaintenanceHistoryAsync(
                                                                                 NeutronDetectorMaintenanceRecord maintenanceRecord)
        {
            try
            {
                maintenanceRecord.SetTrim();
                // RecordedOn is always the server's UTC time at save. This value is what orders
                // the history newest first.
                maintenanceRecord.RecordedOn = DateTime.UtcNow.ToUnixTimestamp();
                // The discriminator is set here so that both history queries find this record. Any
                // value the caller passed in is overwritten.
                maintenanceRecord.Type = "ndMaintenanceRecord";


                // The record is stored in its unit's partition. MinsUnitId must therefore be set
                // by the caller, because it is the key the history query filters by.
                var response = await container.CreateItemAsync(maintenanceRecord, partitionKey: new PartitionKey(maintenanceRecord.MinsUnitId));

                return response.Resource;
            }
            catch (CosmosException exception)
            {
                if (exception.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }
        }
        #endregion
    }
}
