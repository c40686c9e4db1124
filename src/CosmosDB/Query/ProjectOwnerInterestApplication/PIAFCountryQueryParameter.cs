namespace Zaldetor.CosmosDB.Query.ProjectOwnerInterestApplication
{
    /// <summary>
    /// Attribute to control project owner interest application fetch by country
    /// </summary>
    public class PIAFCountryQueryParameter : IQueryParameter
    {
        private readonly string country;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="country"></param>
        public PIAFCountryQueryParameter(string country)
        {
            this.country = country;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@country", this.country }
            };

        }

        /// <summary>
        /// The clause compares projectAddress.country on the document aliased "piaf" by exact
        /// equality.
        /// </summary>
        public string GetQuery()
        {
            return "piaf.projectAddress.country = @country";
        }
    }
}
