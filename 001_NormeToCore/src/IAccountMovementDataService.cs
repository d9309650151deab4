/*
 * Stores account movements locally, each identified by its account id together with a backend id
 * or a local movement id; it offers per-account listing, the latest movement date and per-account
 * removal.
 */
namespace NormeTo.Core
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

    public interface IAccountMovementDataService
    {
	    void Initialize();

	    Task<AccountMovement> GetOrCreateAccountMovement(int accountId, string backendId);

        Task UpdateAccountMovements(IList<AccountMovement> accountMovements);

        Task<IList<AccountMovement>> GetAccountMovementsByAccountId(int accountId);

        Task<AccountMovement> GetAccountMovementByIds(int accountId, int accountMovementId);

        Task<DateTime> GetLatestAccountMovementDateForAccount(int accountId);

        Task RemoveAccountMovements(int accountId);
    }
}
