/*
 * Stores and reads telephone banking records through an injected database service, matching them
 * by bank contact id. Initialize asks the database service to set up the record table. Reads that
 * take no id return the first stored record or null, and the setup status falls back to None when
 * there is no record or its stored text does not parse. Insert and remove wrap any database
 * failure in UnexpectedDatabaseException, while reads let failures pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class TelephoneBankingRelatedDataDataService : ITelephoneBankingRelatedDataDataService
    {
        private readonly IDatabaseService _databaseService;

        public TelephoneBankingRelatedDataDataService(IDatabaseService databaseService)
        {
            _databaseService = databaseService;
        }

        public void Initialize() => _databaseService.InitializeTable<TelephoneBankingRelatedData>();

        public async Task<TelephoneBankingSetupStatus> GetTelephoneBankingSetupStatus()
        {
            var data = await GetTelephoneBankingRelatedData().ConfigureAwait(false);

            // TryParse also accepts a numeric string such as "7", giving that value even if no
            // enum member has it.
            if (data == null || !Enum.TryParse(data.TelephoneBankingSetupStatus, out TelephoneBankingSetupStatus status))
                return TelephoneBankingSetupStatus.None;
            else return status;
        }

        /// <summary>
        /// The created record is not saved here, so the caller must pass it to InsertOrReplace to
        /// keep it.
        /// </summary>
        public async Task<TelephoneBankingRelatedData> GetOrCreateTelephoneBankingRelatedData(int bankContactId)
        {
            var list = await _databaseService
                .GetAll<TelephoneBankingRelatedData>(
                    data => data.BankContactId == bankContactId)
                .ConfigureAwait(false);

            TelephoneBankingRelatedData telephoneBankingRelatedData = null;

            // The Count check guards First, which throws on an empty list.
            if (list.Count != 0)
                telephoneBankingRelatedData = list.First();

            if (telephoneBankingRelatedData == null)
            {
                // A GUID is 16 bytes, so the device id is a 24-character Base64 string ending in
                // "==".
                telephoneBankingRelatedData = new TelephoneBankingRelatedData
                {
                    BankContactId = bankContactId,
                    DeviceId = Convert.ToBase64String(Guid.NewGuid().ToByteArray()),
                };
            }

            return telephoneBankingRelatedData;
        }

        public async Task<TelephoneBankingRelatedData> GetTelephoneBankingRelatedData()
        {
            var list = await _databaseService
                .GetAll<TelephoneBankingRelatedData>()
                .ConfigureAwait(false);

            // No filter is applied, so when several contacts have records only the first one
            // returned is seen.
            if (list == null || list.Count == 0) return null;

            return list.First();
        }

        public async Task<IList<TelephoneBankingRelatedData>> GetAllTelephoneBankingRelatedData() => await _databaseService
            .GetAll<TelephoneBankingRelatedData>()
            .ConfigureAwait(false);

        public async Task InsertOrReplace(TelephoneBankingRelatedData data)
        {
            try
            {
                await _databaseService.InsertOrReplace(data).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // The caught exception is kept as the inner exception.
                throw new UnexpectedDatabaseException(
                    "Failed to insert or replace TelephoneBankingRelatedData.", e);
            }
        }

        public async Task RemoveTelephoneBankingRelatedData(int bankContactId)
        {
            try
            {
                var list = await _databaseService
                    .GetAll<TelephoneBankingRelatedData>(
                        telephoneBankingRelatedData => telephoneBankingRelatedData.BankContactId == bankContactId)
                    .ConfigureAwait(false);

                // When no record matches the id, DeleteAll receives an empty list.
                await _databaseService.DeleteAll(list).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                throw new UnexpectedDatabaseException(
                    $"Failed to remove Telephone Banking Related Data for bank-contact with id '{bankContactId}'", e);
            }
        }
    }
}
