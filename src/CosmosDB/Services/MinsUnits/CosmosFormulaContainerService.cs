/*
 * Stores and reads formulas and formula maintenance records in a single Cosmos DB container named
 * "MinsUnit". Formulas are not separate items: they live in the `formulas` array of a MinsUnit
 * document. Every formula write therefore reads the whole unit by id, changes the array in memory
 * and replaces the document. Maintenance records are separate items, marked with the Type value
 * "formulaMaintenanceRecord" and partitioned by their MinsUnitId. Filtered queries join
 * IQueryParameter fragments with AND and bind each parameter's values separately.
 */
using System.Text;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.Formulas;
using Zaldetor.CosmosDB.Query.MinsUnits;
using Zaldetor.Model.Formulas;
using Zaldetor.Model.MinsUnit;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.MinsUnits
{
	public class CosmosFormulaContainerService : ICosmosFormulaContainerService
	{
		/// <summary>
		/// Bound once in the constructor and shared by every method, so all reads and writes hit
		/// the same container.
		/// </summary>
		private readonly Container _container;

		public CosmosFormulaContainerService(
			CosmosClient dbClient,
			string databaseName)
		{
			this._container = dbClient.GetContainer(databaseName, "MinsUnit");
		}

		public async Task<List<Formula>> GetAllFormulasAsync()
		{
			// The JOIN flattens each unit's formulas array so every row is one formula. The
			// subquery attaches the parent document's name and id as the MinsUnit field.
			var query = this._container.GetItemQueryIterator<Formula>(new QueryDefinition(
				"SELECT (SELECT c.name, c.id FROM c) as MinsUnit, formula.id, formula.element, formula.wp, formula.wpError, formula.boardType, formula.upper10cm, formula.upper10cmError, formula.upper30cm, formula.upper30cmError, formula.isActive, formula.createdAt, formula.updatedAt FROM c JOIN formula IN c.formulas"));

			var results = new List<Formula>();
			// Drains every page, so an empty container yields an empty list rather than null.
			while (query.HasMoreResults)
			{
				var response = await query.ReadNextAsync();

				results.AddRange(response.ToList());
			}

			return results;
		}

		public async Task<Formula> CreateFormulaAsync(
			Formula formula,
			string minsUnitId)
		{
			try
			{
				formula.SetTrim();
				// CreatedAt and UpdatedAt start equal, so a formula that has never been edited
				// shows identical timestamps.
				formula.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
				formula.UpdatedAt = formula.CreatedAt;
				// The unit id doubles as the partition key. A missing unit raises a 404
				// CosmosException, which the catch below turns into null.
				var unitResponse = await this._container.ReadItemAsync<MinsUnit>(minsUnitId, new PartitionKey(minsUnitId));

				foreach (var formulaStored in unitResponse.Resource.Formulas)
				{
					// An existing entry with the same Element makes the method return null without
					// writing, so Element stays unique within one unit.
					if (formulaStored.Element == formula.Element)
					{
						return null;
					}
				}

				unitResponse.Resource.Formulas.Add(formula);
				// MinsUnitId is copied from Id so the partition key used for the replace matches
				// the key the unit was read with.
				unitResponse.Resource.MinsUnitId = unitResponse.Resource.Id;
				await this._container.ReplaceItemAsync<MinsUnit>(unitResponse, unitResponse.Resource.Id, new PartitionKey(unitResponse.Resource.MinsUnitId));

				return formula;
			}
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		public async Task<Formula> EditFormulaAsync(
			Formula formula,
			string minsUnitId)
		{
			try
			{
				formula.SetTrim();
				// Only UpdatedAt is set here. CreatedAt is written as the caller's object carries
				// it, because the stored entry is replaced whole.
				formula.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
				var unitResponse = await this._container.ReadItemAsync<MinsUnit>(minsUnitId, new PartitionKey(minsUnitId));

				foreach (var formulaStored in unitResponse.Resource.Formulas)
				{
					if (formulaStored.Id == formula.Id)
					{
						// The break is required: removing from the list and then continuing the
						// foreach would throw. If no Id matches, nothing is removed and the
						// formula is simply appended, so an unknown Id acts as an insert.
						unitResponse.Resource.Formulas.Remove(formulaStored);
						break;
					}
				}

				unitResponse.Resource.Formulas.Add(formula);
				unitResponse.Resource.MinsUnitId = unitResponse.Resource.Id;
				await this._container.ReplaceItemAsync<MinsUnit>(unitResponse, unitResponse.Resource.Id, new PartitionKey(unitResponse.Resource.MinsUnitId));

				return formula;
			}
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		public async Task<Formula> GetFormulaAsync(
			string id,
			string minsUnitId)
		{
			try
			{
				// Filters on both the formula id and the unit id.
				List<IQueryParameter> queryParameters = new()
				{
					new FormulaIdQueryParameter(id),
				  new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
				};

        StringBuilder query = new StringBuilder(
					@"SELECT (SELECT MinsUnit.id FROM MinsUnit) as minsUnit, formula.id, formula.element, formula.wp, formula.wpError, formula.boardType, formula.upper10cm, formula.upper10cmError, formula.upper30cm, formula.upper30cmError, formula.isActive, formula.createdAt, formula.updatedAt FROM MinsUnit JOIN formula IN MinsUnit.formulas ");

				// The first fragment follows WHERE and each later one is prefixed with AND, so two
				// parameters give "WHERE a AND b".
				if (queryParameters.Count > 0)
				{
					query.Append(" WHERE ").Append(queryParameters[0].GetQuery());
					for (int i = 1; i < queryParameters.Count; ++i)
					{
						query.Append(" AND ").Append(queryParameters[i].GetQuery());
					}
				}

				QueryDefinition queryDefinition = new QueryDefinition(query.ToString());
				foreach (IQueryParameter queryParameter in queryParameters)
				{
					foreach (KeyValuePair<string, object> keyValuePair in queryParameter.GetParameters())
					{
						// Values are bound as query parameters, not spliced into the SQL text;
						// each parameter object supplies its own names.
						queryDefinition.WithParameter(keyValuePair.Key, keyValuePair.Value);
					}
				}

				var iterator = this._container.GetItemQueryIterator<Formula>(queryDefinition);

				// If the iterator reports no pages at all, this empty Formula is returned. If
				// pages arrive but all are empty, the last FirstOrDefault leaves null.
				Formula formula = new Formula();
				while (iterator.HasMoreResults)
				{
					// Within a page, the entry with the highest UpdatedAt is chosen; the first page
					// that has one ends the loop, so a later empty page cannot undo it.
					formula = (await iterator.ReadNextAsync()).OrderByDescending(o => o.UpdatedAt).FirstOrDefault();
					if (formula != null)
					{
						break;
					}
				}

				return formula;
			}
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		public async Task<List<FormulaMaintenanceRecord>> GetFormulaMaintenanceHistoryAsync(string element, string minsUnitId)
		{
			try
			{
				// Selects maintenance items by Type, by the element argument passed through
				// MinsUnitFormulaIdQueryParameter, and by unit id.
				List<IQueryParameter> queryParameters = new()
				{
					new MinsUnitTypeQueryParameter("formulaMaintenanceRecord"),
					new MinsUnitFormulaIdQueryParameter(element),
					new MinsUnitMinsUnitIdQueryParameter(minsUnitId)
				};

				StringBuilder query = new StringBuilder(
					@"SELECT * FROM MinsUnit");

				if (queryParameters.Count > 0)
				{
					query.Append(" WHERE ").Append(queryParameters[0].GetQuery());
					for (int i = 1; i < queryParameters.Count; ++i)
					{
						query.Append(" AND ").Append(queryParameters[i].GetQuery());
					}
				}

				QueryDefinition queryDefinition = new QueryDefinition(query.ToString());
				foreach (IQueryParameter queryParameter in queryParameters)
				{
					foreach (KeyValuePair<string, object> keyValuePair in queryParameter.GetParameters())
					{
						queryDefinition.WithParameter(keyValuePair.Key, keyValuePair.Value);
					}
				}

				var iterator = this._container.GetItemQueryIterator<FormulaMaintenanceRecord>(queryDefinition);

				List<FormulaMaintenanceRecord> maintenanceRecords = new List<FormulaMaintenanceRecord>();
				while (iterator.HasMoreResults)
				{
					maintenanceRecords.AddRange(await iterator.ReadNextAsync());
					// The list is re-sorted after each page, so the final result is newest-first
					// across all pages. For example, RecordedOn 100 on page one and 300 on page
					// two end as [300, 100].
					maintenanceRecords = maintenanceRecords.OrderByDescending(o => o.RecordedOn).ToList();
				}

				return maintenanceRecords;
			}
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		public async Task<FormulaMaintenanceRecord> GetFormulaMaintenanceHistoryByIdAsync(
			string id)
		{
			try
			{
				// Filters only by Type and item id, with no partition key, so the query may span
				// partitions.
				List<IQueryParameter> queryParameters = new()
				{
					new MinsUnitTypeQueryParameter("formulaMaintenanceRecord"),
					new MinsUnitIdQueryParameter(id)
				};

				StringBuilder query = new StringBuilder(
					@"SELECT * FROM MinsUnit");

				if (queryParameters.Count > 0)
				{
					query.Append(" WHERE ").Append(queryParameters[0].GetQuery());
					for (int i = 1; i < queryParameters.Count; ++i)
					{
						query.Append(" AND ").Append(queryParameters[i].GetQuery());
					}
				}

				QueryDefinition queryDefinition = new QueryDefinition(query.ToString());
				foreach (IQueryParameter queryParameter in queryParameters)
				{
					foreach (KeyValuePair<string, object> keyValuePair in queryParameter.GetParameters())
					{
						queryDefinition.WithParameter(keyValuePair.Key, keyValuePair.Value);
					}
				}

				var iterator = this._container.GetItemQueryIterator<FormulaMaintenanceRecord>(queryDefinition);

				// As in GetFormulaAsync, no pages returns this empty record, while only-empty
				// pages return null.
				FormulaMaintenanceRecord maintenanceRecord = new FormulaMaintenanceRecord();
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
			catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		public async Task<FormulaMaintenanceRecord> CreateFormulaMaintenanceHistoryAsync(FormulaMaintenanceRecord maintenanceRecord)
		{
			try
			{
				maintenanceRecord.SetTrim();
				maintenanceRecord.RecordedOn = DateTime.UtcNow.ToUnixTimestamp();
				// Setting Type here is what lets the maintenance-history queries above find the
				// record.
				maintenanceRecord.Type = "formulaMaintenanceRecord";
				// The caller must set MinsUnitId because it becomes the partition key. Only 404 is
				// caught; other failures, such as a 409 conflict on a duplicate id, propagate.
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
