using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IRemitteeDataService
    {
        // gets a list of remittees matching the given query. If query is null or empty,
        // a list of the remittees last used is returned.
        // an account can be supplied to filter the list of remittees by the remitter account (relatedAccount).
        Task<IList<Remittee>> GetRemittees(string query, RemitteeDataServiceFilter filter, Account remitterAccount = null);

        /// <summary>
        /// Sets the date that GetRemittees relies on when query is null or empty to list the
        /// remittees last used.
        /// </summary>
        Task UpdateRemitteesLastUsedDate(Remittee remittee);
    }
}
