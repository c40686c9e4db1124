/*
 * Supplies a query condition matching claims whose project title or project owner's name contains
 * the given text, bound as @name.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.CreditClaim
{
    public class ClaimNameQueryParameter : IQueryParameter
    {
        public ClaimNameQueryParameter(string name)
        {
            this.name = name;
        }

        readonly string name;

        public Dictionary<string, object> GetParameters()
        {
            return new()
            {
                { "@name", name }
            };
        }

        public string GetQuery()
        {
            // The third CONTAINS argument, true, makes both matches ignore case, so "ab" also
            // finds "AB".
            return
" (CONTAINS(claim.project.title, @name, true) or CONTAINS(claim.project.projectOwner.name, @name, true)) ";
        }
    }
}
