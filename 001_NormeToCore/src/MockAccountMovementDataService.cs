/*
 * Keeps account movements in an in-memory list. GetOrCreateAccountMovement hands out a movement
 * with a new Id but does not store it. A movement joins the list only when passed to
 * UpdateAccountMovements, which replaces any entry with the same Id. The other methods filter that
 * list by account and Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuasaDex.Core;

namespace NormeTo.Core
{
    /// <inheritdoc />
    public class MockAccountMovementDataService : IAccountMovementDataService
    {
        private readonly IList<AccountMovement> _accountMovements;

        /// <summary>
        /// Next Id to hand out. It starts at 1 and rises on each creation, even for movements never
        /// stored.
        /// </summary>
        private int _keyCount = 1;

        /// <summary>
        ///     Initializes a new instance of the <see cref="MockAccountMovementDataService" /> class.
        /// </summary>
        public MockAccountMovementDataService()
        {
            _accountMovements = new List<AccountMovement>();
        }

        /// <inheritdoc />
        public void Initialize() { }

        /// <inheritdoc />
        public Task<AccountMovement> GetOrCreateAccountMovement(int accountId, string backendId)
        {
            var accountMovement = _accountMovements.FirstOrDefault(am => am.AccountId == accountId && am.BackendId.Equals(backendId));

            if (accountMovement == null)
            {
                // The new movement is returned without being added, so repeating the call before
                // an update yields another movement, e.g. Id 2 after Id 1.
                accountMovement = new AccountMovement { Id = _keyCount++, AccountId = accountId, BackendId = backendId, IsUnread = true };
            }

            return Task.FromResult(accountMovement);
        }

        /// <inheritdoc />
        public Task UpdateAccountMovements(IList<AccountMovement> accountMovements)
        {
            foreach (var accountMovement in accountMovements)
            {
                // An entry with a matching Id is removed and the new one appended, which moves it
                // to the end. Unknown Ids are just added.
                var found = _accountMovements.FirstOrDefault(am => am.Id == accountMovement.Id);
                if (found != null)
                {
                    _accountMovements.Remove(found);
                }
                _accountMovements.Add(accountMovement);
            }

            return Task.FromResult(true);
        }

        /// <inheritdoc />
        public Task<IList<AccountMovement>> GetAccountMovementsByAccountId(int accountId)
        {
            // Callers get a new list, but the movements in it are shared with the store.
            return Task.FromResult<IList<AccountMovement>>(new List<AccountMovement>(_accountMovements.Where(am => am.AccountId == accountId)));
        }

        /// <inheritdoc />
        public Task<AccountMovement> GetAccountMovementByIds(int accountId, int accountMovementId)
        {
            return Task.FromResult(_accountMovements.FirstOrDefault(am => am.AccountId == accountId && am.Id == accountMovementId));
        }

        /// <inheritdoc />
        public Task<DateTime> GetLatestAccountMovementDateForAccount(int accountId)
        {
            // Always returns the default DateTime, which is DateTime.MinValue.
            return Task.FromResult(new DateTime());
        }

        /// <inheritdoc />
        public Task RemoveAccountMovements(int accountId)
        {
            // ToList takes a snapshot first, since removing from the list while enumerating the
            // lazy Where over it would throw.
            foreach (var accountMovement in _accountMovements.Where(am => am.AccountId == accountId).ToList())
            {
                _accountMovements.Remove(accountMovement);
            }

            return Task.FromResult(true);
        }
    }
}
