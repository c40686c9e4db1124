/*
 * Turns an array of country codes into an OR-joined filter on manualMeasurements.country, with one
 * bound parameter per code. GetQuery and GetParameters derive each name from the same array index,
 * so every @countryN in the text has a matching dictionary key.
 */
namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control manual measurement fetch by country code
    /// </summary>
    public class ManualMeasurementCountryQueryParameter : IQueryParameter
    {
        /// <summary>
        /// Stored without copying, so its length decides both the clause text and the parameter
        /// count.
        /// </summary>
        private readonly string[] countries;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="countries"></param>
        public ManualMeasurementCountryQueryParameter(string[] countries)
        {
            this.countries = countries;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < this.countries.Length; i++)
            {
                result.Add($"@country{i}", this.countries[i]);
            }

            return result;

        }

        public string GetQuery()
        {
            // An empty array gives no clause and an empty parameter dictionary, so countries are
            // not filtered.
            if (this.countries.Length == 0)
                return string.Empty;

            // For ["DE","FR"] this yields " (manualMeasurements.country = @country0 OR
            // manualMeasurements.country = @country1)". Index 0 is written here, so the loop
            // starts at 1.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(" (manualMeasurements.country = @country0");
            for (int i = 1; i < countries.Length; i++)
                stringBuilder.Append(" OR manualMeasurements.country = @country").Append(i);

            return stringBuilder.Append(")").ToString();
        }
    }
}
