/*
 * Reads and writes calibration certificates and their maintenance-history records, all kept in one
 * Cosmos container named "MinsUnit". A unit's current certificate lives inside the unit document,
 * under its calibration property. The get method joins into that property, while the create and
 * edit methods read the whole unit by id, attach the certificate and replace the document. History
 * records are separate documents marked with type "ccHistory" and are queried by type plus either
 * unit id or record id. Every method turns a Cosmos NotFound into a null result and rethrows other
 * Cosmos errors.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.CalibrationCertificates;
using Zaldetor.CosmosDB.Query.MinsUnits;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.MinsUnit.CalibrationCertificates;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
    public class CosmosCalibrationContainerService : ICosmosCalibrationContainerService
    {
        /// <summary>
        /// Bound once in the constructor; every method uses this single container for unit
        /// documents and history records alike.
        /// </summary>
        private readonly Container container;

        public CosmosCalibrationContainerService(CosmosClient dbClient, string databaseName)
        {
            // The container name is fixed here, so only the database name comes from the caller.
            container = dbClient.GetContainer(databaseName, "MinsUnit");
        }

        public async Task<CalibrationCertificate> GetCalibrationAsync(string id, string minsUnitId)
        {
            try
            {
                // These two parameters supply the filters on certificate id and unit id; the query
                // text fragments and the parameter names both come from those classes.
                List<IQueryParameter> queryParameters = new()
                {
                    new CalibrationIdQueryParameter(id),
                    new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
                };

                // The subquery adds the unit's own id to each row as minsUnit, and the JOIN lets
                // the filters and projected fields refer to the certificate through the alias
                // calibration.
                System.Text.StringBuilder query = new System.Text.StringBuilder("SELECT(SELECT MinsUnit.id FROM MinsUnit) as minsUnit,  calibration.certificateId, calibration.certificate, calibration.providedOn, calibration.isActive, calibration.createdAt, calibration.updatedAt FROM MinsUnit JOIN MinsUnit.calibration calibration");

                // The list is never empty here, so this branch always runs. The first fragment
                // follows WHERE and each later one is prefixed with AND, so two parameters give
                // "... WHERE <first> AND <second>".
                if (queryParameters.Count > 0)
                {
                    query.Append(" WHERE ").Append(queryParameters[0].GetQuery());
                    for (int i = 1; i < queryParameters.Count; i++)
                    {
                        query.Append(" AND ").Append(queryParameters[i].GetQuery());
                    }
                }

                QueryDefinition queryDefinition = new(query.ToString());
                // Values are bound apart from the query text, so each key from GetParameters has
                // to match a name used in that parameter's fragment.
                foreach (IQueryParameter queryParameter in queryParameters)
                {
                    foreach (KeyValuePair<string, object> parameter in queryParameter.GetParameters())
                    {
                        queryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }

                // No partition key or request options are passed, so this call does not limit the
                // query to one partition.
                FeedIterator<CalibrationCertificate> iterator = container.GetItemQueryIterator<CalibrationCertificate>
                (
                    queryDefinition: queryDefinition
                );

                CalibrationCertificate calibrationResult = new CalibrationCertificate();

                while (iterator.HasMoreResults)
                {
                    // The result is the first item of the first page that has one, and the loop
                    // then stops; if no page has one, it is null rather than the empty
                    // certificate created above.
                    calibrationResult = (await iterator.ReadNextAsync()).FirstOrDefault();
                    if (calibrationResult != null)
                    {
                        break;
                    }

                }
                return calibrationResult;
            }
            catch (CosmosException ex)
            {
                // A NotFound from the query becomes null, the same result as a query that matches
                // nothing; other Cosmos failures propagate to the caller.
                if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }

        public async Task<CalibrationCertificate> CreateCalibrationAsync(CalibrationCertificate calibrationCertificate, string minsUnitId)
        {
            try
            {
                calibrationCertificate.SetTrim<CalibrationCertificate>();
                // CreatedAt and UpdatedAt take the same Unix timestamp, so a newly created
                // certificate starts with equal values.
                calibrationCertificate.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
                calibrationCertificate.UpdatedAt = calibrationCertificate.CreatedAt;

                // The unit is read with its id as both item id and partition key. If the unit is
                // missing, the read raises NotFound, which the catch turns into null before
                // anything is written.
                ItemResponse<MinsUnit> minsUnitItemResponse = await container.ReadItemAsync<MinsUnit>(
                    id: minsUnitId,
                    partitionKey: new PartitionKey(minsUnitId));

                // Copies Id into MinsUnitId, which is then the partition key for the replace
                // below, so it matches the key used for the read.
                minsUnitItemResponse.Resource.MinsUnitId = minsUnitItemResponse.Resource.Id;

                // Any certificate already on the unit is overwritten in full. This path does not
                // set CertificateId or IsActive, so both keep whatever the caller passed.
                minsUnitItemResponse.Resource.CalibrationCertificate = calibrationCertificate;

                // The whole unit document, carrying the new certificate, is written back in place
                // of the stored one.
                await container.ReplaceItemAsync<MinsUnit>(
                    item: minsUnitItemResponse.Resource,
                    id: minsUnitItemResponse.Resource.Id,
                    partitionKey: new PartitionKey(minsUnitItemResponse.Resource.MinsUnitId));

                // Returns the caller's object as changed above, not the replace response.
                return calibrationCertificate;
            }
            catch (CosmosException ex)
            {
                if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }
        public async Task<CalibrationCertificate> EditCalibrationAsync(CalibrationCertificate calibrationCertificate, string minsUnitId)
        {
            try
            {
                calibrationCertificate.SetTrim<CalibrationCertificate>();
                // Only UpdatedAt is refreshed here; CreatedAt keeps the caller's value unless the
                // branch below assigns one.
                calibrationCertificate.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();

                ItemResponse<MinsUnit> minsUnitItemResponse = await container.ReadItemAsync<MinsUnit>(
                    id: minsUnitId,
                    partitionKey: new PartitionKey(minsUnitId));

                minsUnitItemResponse.Resource.MinsUnitId = minsUnitItemResponse.Resource.Id;

                // A certificate with no id is treated as new and gets a fresh GUID, a creation
                // time and IsActive true. Its CreatedAt comes from a second UtcNow call, so it can
                // differ slightly from UpdatedAt.
                if (string.IsNullOrEmpty(calibrationCertificate.CertificateId))
                {
                    calibrationCertificate.CertificateId = Guid.NewGuid().ToString();
                    calibrationCertificate.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
                    calibrationCertificate.IsActive = true;
                }

                // As in create, the passed certificate replaces whatever certificate the unit
                // held.
                minsUnitItemResponse.Resource.CalibrationCertificate = calibrationCertificate;

                await container.ReplaceItemAsync<MinsUnit>(
                    item: minsUnitItemResponse.Resource,
                    id: minsUnitItemResponse.Resource.Id,
                    partitionKey: new PartitionKey(minsUnitItemResponse.Resource.MinsUnitId));

                return calibrationCertificate;
            }
            catch (CosmosException ex)
            {
                if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }

        public async Task<List<CalibrationCertificateMaintenanceRecord>> GetCalibrationMaintenanceHistoryAsync(string minsUnitId)
        {
            try
            {
                // Filtering on type "ccHistory" plus the unit id keeps unit documents out, so only
                // that unit's history records match.
                List<IQueryParameter> queryParameters = new()
                {
                    new MinsUnitTypeQueryParameter("ccHistory"),
                    new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
                };

                // SELECT * returns whole history documents, which are mapped onto
                // CalibrationCertificateMaintenanceRecord.
                System.Text.StringBuilder query = new System.Text.StringBuilder("SELECT * FROM MinsUnit");

                if (queryParameters.Count > 0)
                {
                    query.Append(" WHERE ").Append(queryParameters[0].GetQuery());
                    for (int i = 1; i < queryParameters.Count; i++)
                    {
                        query.Append(" AND ").Append(queryParameters[i].GetQuery());
                    }
                }

                QueryDefinition queryDefinition = new(query.ToString());
                foreach (IQueryParameter queryParameter in queryParameters)
                {
                    foreach (KeyValuePair<string, object> parameter in queryParameter.GetParameters())
                    {
                        queryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }

                FeedIterator<CalibrationCertificateMaintenanceRecord> iterator = container.GetItemQueryIterator<CalibrationCertificateMaintenanceRecord>
                (
                    queryDefinition: queryDefinition
                );

                List<CalibrationCertificateMaintenanceRecord> calibrationList = new List<CalibrationCertificateMaintenanceRecord>();

                // Each page is appended, then the whole list is re-sorted newest first by
                // RecordedOn, so the final order covers all pages. For example, pages with
                // RecordedOn [5, 9] and then [7] end as [9, 7, 5].
                while (iterator.HasMoreResults)
                {
                    calibrationList.AddRange(await iterator.ReadNextAsync());
                    calibrationList = calibrationList.OrderByDescending(o => o.RecordedOn).ToList();
                }
                // A unit with no history gives an empty list, not null; null comes only from a
                // NotFound.
                return calibrationList;
            }
            catch (CosmosException ex)
            {
                if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }

        public async Task<CalibrationCertificateMaintenanceRecord> GetCalibrationMaintenanceHistoryByIdAsync(string id)
        {
            try
            {
                // Here the record is matched by its own id, with no unit id filter, so the query
                // is not tied to one unit.
                List<IQueryParameter> queryParameters = new()
                {
                    new MinsUnitTypeQueryParameter("ccHistory"),
                    new MinsUnitIdQueryParameter(id)
                };

                System.Text.StringBuilder query = new System.Text.StringBuilder("SELECT * FROM MinsUnit");

                if (queryParameters.Count > 0)
                {
                    query.Append(" WHERE ").Append(queryParameters[0].GetQuery());
                    for (int i = 1; i < queryParameters.Count; i++)
                    {
                        query.Append(" AND ").Append(queryParameters[i].GetQuery());
                    }
                }

                QueryDefinition queryDefinition = new(query.ToString());
                foreach (IQueryParameter queryParameter in queryParameters)
                {
                    foreach (KeyValuePair<string, object> parameter in queryParameter.GetParameters())
                    {
                        queryDefinition.WithParameter(parameter.Key, parameter.Value);
                    }
                }

                FeedIterator<CalibrationCertificateMaintenanceRecord> iterator = container.GetItemQueryIterator<CalibrationCertificateMaintenanceRecord>
                (
                    queryDefinition: queryDefinition
                );

                CalibrationCertificateMaintenanceRecord calibrationRecord = new CalibrationCertificateMaintenanceRecord();

                while (iterator.HasMoreResults)
                {
                    // The result is the first item of the first page that has one, and null if
                    // no page does.
                    calibrationRecord = (await iterator.ReadNextAsync()).FirstOrDefault();
                    if (calibrationRecord != null)
                    {
                        break;
                    }
                }
                return calibrationRecord;
            }
            catch (CosmosException ex)
            {
                if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }

        public async Task<CalibrationCertificateMaintenanceRecord> CreateCalibrationMaintenanceHistoryAsync(CalibrationCertificateMaintenanceRecord maintenanceRecord)
        {
            // A record with null or empty certificate text is rejected with null before anything
            // is trimmed or written.
            if (string.IsNullOrEmpty(maintenanceRecord.Certificate))
            {
                return null;
            }
            try
            {
                maintenanceRecord.SetTrim<CalibrationCertificateMaintenanceRecord>();
                // RecordedOn always takes the current time, replacing any caller value, and it is
                // the field the history list sorts on.
                maintenanceRecord.RecordedOn = DateTime.UtcNow.ToUnixTimestamp();
                // Setting type "ccHistory" is what lets the two history queries above find this
                // record.
                maintenanceRecord.Type = "ccHistory";

                // The record's MinsUnitId is the partition key, placing it in the same partition
                // as its unit. The returned value is the stored item from the create response, and
                // a Conflict from an existing id is rethrown.
                return (await container.CreateItemAsync<CalibrationCertificateMaintenanceRecord>(maintenanceRecord, new PartitionKey(maintenanceRecord.MinsUnitId))).Resource;

            }
            catch (CosmosException ex)
            {
                // As elsewhere, NotFound becomes null and any other Cosmos error propagates.
                if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }
    }
}
