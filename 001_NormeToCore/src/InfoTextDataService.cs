/*
 * Stores and reads InfoText records through an injected IDatabaseService and keeps no state of its
 * own beyond that service. Initialize asks the service to set up the InfoText table. The other
 * methods read all rows, look up one row by backend id, count rows, delete a given list, or
 * insert-or-replace a list. Each data method catches any exception from the service and rethrows
 * it wrapped in an UnexpectedDatabaseException, an UnexpectedBackendException or a plain
 * Exception, with a message naming the operation and the original exception kept as the inner
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class InfoTextDataService : IInfoTextDataService
    {
        /// <summary>
        /// Tag passed to Mvx.TaggedWarning so that duplicate-id warnings from this service share
        /// one log category.
        /// </summary>
        private const string _logTag = "DB";

        private readonly IDatabaseService _databaseService;

        public InfoTextDataService(IDatabaseService databaseService)
        {
            _databaseService = databaseService;
        }

        public void Initialize()
        {
            _databaseService.InitializeTable<InfoText>();
        }

        public async Task<IList<InfoText>> GetInfoTexts()
        {
            try
            {
                return await _databaseService.GetAll<InfoText>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException(
                    $"Failed to get all info-texts. This is a database-problem.", ex);
            }
        }

        public async Task<InfoText> GetInfoText(string backendId)
        {
            try
            {
                // The filter is handed to the database service, so matching happens there, and the
                // result is a list because more than one row may share a backend id.
                var infoTextList = (await _databaseService.GetAll<InfoText>(
                    infoText => infoText.BackendId.Equals(backendId)).ConfigureAwait(false));

                // A null or empty result means no match, and the method returns null instead of
                // throwing.
                if (infoTextList == null || infoTextList.Count == 0)
                {
                    return null;
                }

                // Duplicates are tolerated: with three matches the warning logs the count 3 and
                // element 0 is returned.
                if (infoTextList.Count > 1)
                {
                    Mvx.TaggedWarning(_logTag, 
                        "GetInfoText(string backendId={0}) found {1} InfoText-objects. Only the first InfoText-object is returned!",
                        backendId, infoTextList.Count);
                }

                return infoTextList[0];
            }
            catch (Exception ex)
            {
                throw new UnexpectedBackendException(
                    $"Failed to get info-text with backend-Id \'{backendId}\'. This is a problem with the database.", ex);
            }
        }

        public async Task<int> CountInfoTexts()
        {
            try
            {
                return await _databaseService.GetRowCount<InfoText>();
            }
            catch (Exception ex)
            {
                throw new UnexpectedBackendException(
                    $"Failed to count info texts in database.", ex);
            }
        }

        public async Task RemoveInfoTexts(IList<InfoText> outdatedList)
        {
            try
            {
                await _databaseService.DeleteAll<InfoText>(outdatedList).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // The message reports the list size, or the word null when no list was given; for
                // example, five items give "Failed to update 5 infoTexts".
                throw new Exception(
                    $"Failed to update {((outdatedList != null) ? $"{outdatedList.Count}" : "null")} infoTexts", ex);
            }
        }

        /// <summary>
        /// Stores list of given "infoTexts" in database
        /// </summary>
        /// <param name="infoTexts">List of InfoText.</param>
        public async Task UpdateInfoTexts(IList<InfoText> infoTexts)
        {
            try
            {
                await _databaseService.InsertOrReplaceAll(infoTexts).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new Exception(
                    $"Failed to update {((infoTexts != null) ? $"{infoTexts.Count}" : "null")} infoTexts", ex);
            }
        }
    }
}
