using System.Text;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.AreaCalculations;
using Zaldetor.CosmosDB.Query.MinsUnits;
using Zaldetor.Model.AreaCalculations;
using Zaldetor.Model.MinsUnit;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
	/// <summary>
	/// Keeps area calculations inside each unit's document in the "MinsUnit" container. Maintenance
	/// records live in the same container and are told apart by their Type field.
	/// </summary>
	public class CosmosAreaCalculationContainerService : ICosmosAreaCalculationContainerService
	{
		private readonly Container _container;

		public CosmosAreaCalculationContainerService(
			CosmosClient dbClient,
			string databaseName)
		{
			// Every unit and maintenance record read or written here goes through this one
			// container.
			this._container = dbClient.GetContainer(databaseName, "MinsUnit");
		}

		public async Task<List<AreaCalculation>> GetAllAreaCalculationsAsync()
		{
			// The JOIN yields one row per entry in a unit's areaCalculations array, so units without
			// calculations and maintenance records add nothing. The subquery attaches the owning
			// unit's name and id to every row as minsUnit.
			var query = this._container.GetItemQueryIterator<AreaCalculation>(new QueryDefinition(
				"SELECT (SELECT MinsUnit.name, MinsUnit.id FROM MinsUnit) as minsUnit, areaCalculation.id, areaCalculation.element, areaCalculation.createdAt, areaCalculation.updatedAt FROM MinsUnit JOIN areaCalculation IN MinsUnit.areaCalculations"));

			var results = new List<AreaCalculation>();
			while (query.HasMoreResults)
			{
				var response = await query.ReadNextAsync();

				results.AddRange(response.ToList());
			}

			return results;
		}

		public async Task<AreaCalculation> CreateAreaCalculationAsync(
			AreaCalculation areaCalculation,
			string minsUnitId)
		{
			try
			{
				// Trimming first lets the element comparison below match stored values that were
				// trimmed on the way in.
				areaCalculation.SetTrim();
				areaCalculation.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
				// A new calculation starts with equal created and updated timestamps.
				areaCalculation.UpdatedAt = areaCalculation.CreatedAt;
				// A unit's id doubles as its partition key. A missing unit raises NotFound, which
				// is caught below and returned as null.
				var unitResponse = await this._container.ReadItemAsync<MinsUnit>(minsUnitId, new PartitionKey(minsUnitId));

				// Elements are compared with an exact, case-sensitive string match.
				foreach (var areaCalculationStored in unitResponse.Resource.AreaCalculations)
				{
					if (areaCalculationStored.Element == areaCalculation.Element)
					{
						// A duplicate element returns null, the same result as a missing unit, so
						// the caller cannot tell the two cases apart.
						return null;
					}
				}

				unitResponse.Resource.AreaCalculations.Add(areaCalculation);
				// The partition key below is read from MinsUnitId, so it is set to the unit's id
				// first. Units are read with their id as partition key, and the replace must
				// target that same partition.
				unitResponse.Resource.MinsUnitId = unitResponse.Resource.Id;
				await this._container.ReplaceItemAsync<MinsUnit>(unitResponse, unitResponse.Resource.Id, new PartitionKey(unitResponse.Resource.MinsUnitId));

				return areaCalculation;
			}
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		public async Task<AreaCalculation> EditAreaCalculationAsync(
			AreaCalculation areaCalculation,
			string minsUnitId)
		{
			try
			{
				areaCalculation.SetTrim();
				// Only UpdatedAt is refreshed. CreatedAt keeps whatever value the caller's object
				// carries.
				areaCalculation.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
				var unitResponse = await this._container.ReadItemAsync<MinsUnit>(minsUnitId, new PartitionKey(minsUnitId));

				foreach (var areaCalculationStored in unitResponse.Resource.AreaCalculations)
				{
					if (areaCalculationStored.Id == areaCalculation.Id)
					{
						// Breaking right after Remove is required, because continuing a foreach
						// over a list that was just changed throws. Only the first calculation with
						// a matching id is removed.
						unitResponse.Resource.AreaCalculations.Remove(areaCalculationStored);
						break;
					}
				}

				// The calculation is added even when no stored id matched, so an unknown id ends
				// up as a new entry.
				unitResponse.Resource.AreaCalculations.Add(areaCalculation);
				unitResponse.Resource.MinsUnitId = unitResponse.Resource.Id;
				await this._container.ReplaceItemAsync<MinsUnit>(unitResponse, unitResponse.Resource.Id, new PartitionKey(unitResponse.Resource.MinsUnitId));

				return areaCalculation;
			}
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		public async Task<AreaCalculation> GetAreaCalculationAsync(
			string id,
			string minsUnitId)
		{
			try
			{
				List<IQueryParameter> queryParameters = new()
				{
					new AreaCalculationIdQueryParameter(id),
					new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
				};

				// The conditions follow one WHERE, joined with AND, and their values are bound as
				// named parameters.
				QueryDefinition queryDefinition = DBServiceHelper.GetQueryDefinition(queryParameters, new StringBuilder("SELECT (SELECT MinsUnit.id FROM MinsUnit) as minsUnit, areaCalculation.id, areaCalculation.element, areaCalculation.createdAt, areaCalculation.updatedAt FROM MinsUnit JOIN areaCalculation IN MinsUnit.areaCalculations "));

				var iterator = this._container.GetItemQueryIterator<AreaCalculation>(queryDefinition);

				// Rows from every page are collected, so an empty later page cannot hide a match.
				List<AreaCalculation> areaCalculations = new List<AreaCalculation>();
				while (iterator.HasMoreResults)
				{
					areaCalculations.AddRange(await iterator.ReadNextAsync());
				}

				// The entry with the highest UpdatedAt is chosen; null when nothing matched.
				return areaCalculations.OrderByDescending(o => o.UpdatedAt).FirstOrDefault();
			}
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		public async Task<List<AreaCalculationMaintenanceRecord>> GetAreaCalculationMaintenanceHistoryAsync(string element, string minsUnitId)
		{
			try
			{
				List<IQueryParameter> queryParameters = new()
				{
					new MinsUnitTypeQueryParameter("areaCalculationMaintenanceRecord"),
					new MinsUnitAreaCalculationIdQueryParameter(element),
					new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
				};

				QueryDefinition queryDefinition = DBServiceHelper.GetQueryDefinition(queryParameters, new StringBuilder("SELECT * FROM MinsUnit "));

				var iterator = this._container.GetItemQueryIterator<AreaCalculationMaintenanceRecord>(queryDefinition);

				List<AreaCalculationMaintenanceRecord> maintenanceRecords = new List<AreaCalculationMaintenanceRecord>();
				while (iterator.HasMoreResults)
				{
					maintenanceRecords.AddRange(await iterator.ReadNextAsync());
				}

				// Sorted once all pages are in, so the whole history is newest first by RecordedOn.
				return maintenanceRecords.OrderByDescending(o => o.RecordedOn).ToList();
			}
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		public async Task<AreaCalculationMaintenanceRecord> GetAreaCalculationMaintenanceHistoryByIdAsync(
			string id)
		{
			try
			{
				List<IQueryParameter> queryParameters = new()
				{
					new MinsUnitTypeQueryParameter("areaCalculationMaintenanceRecord"),
					new MinsUnitIdQueryParameter(id)
				};

				QueryDefinition queryDefinition = DBServiceHelper.GetQueryDefinition(queryParameters, new StringBuilder("SELECT * FROM MinsUnit "));

				var iterator = this._container.GetItemQueryIterator<AreaCalculationMaintenanceRecord>(queryDefinition);

				// Pages are read until one holds the record, so an empty later page cannot replace
				// it; null when nothing matched.
				AreaCalculationMaintenanceRecord maintenanceRecord = null;
				while (maintenanceRecord == null && iterator.HasMoreResults)
				{
					maintenanceRecord = (await iterator.ReadNextAsync()).FirstOrDefault();
				}

				return maintenanceRecord;
			}
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		public async Task<AreaCalculationMaintenanceRecord> CreateAreaCalculationMaintenanceHistoryAsync(AreaCalculationMaintenanceRecord maintenanceRecord)
		{
			try
			{
				maintenanceRecord.SetTrim();
				maintenanceRecord.RecordedOn = DateTime.UtcNow.ToUnixTimestamp();
				// The type tag must equal the value the history queries filter on, or the record
				// will not be found by them.
				maintenanceRecord.Type = "areaCalculationMaintenanceRecord";
				// The caller must set MinsUnitId, because it becomes the partition key for the new
				// record.
				var response = await this._container.CreateItemAsync(
					maintenanceRecord,
					new PartitionKey(maintenanceRecord.MinsUnitId));

				return response.Resource;
			}
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}
	}
}
