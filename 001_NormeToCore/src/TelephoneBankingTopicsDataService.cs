/*
 * Keeps telephone banking status topics, each tied to a bank contact by BankContactId, in a table
 * reached through an injected database service. Initialize sets up that table for the topic type.
 * AddTelephoneBankingStatusTopics replaces the whole table's contents. Removal and lookup select
 * rows by BankContactId, and only removal wraps failures in UnexpectedDatabaseException.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using QuasaDex.Data;

#endregion

namespace NormeTo.Core
{
  public class TelephoneBankingTopicsDataService : ITelephoneBankingTopicsDataService
  {
    #region Fields

    /// <summary>
    /// Every read and write in this class goes through this service, set once by the constructor.
    /// </summary>
    private readonly IDatabaseService _databaseService;

    #endregion
    
  #region Constructors
   
      public TelephoneBankingTopicsDataService(IDatabaseService databaseService)
      {
        _databaseService = databaseService;
      }

      #endregion

      #region ITelephoneBankingTopicsDataService implementation
    
      public void Initialize()
      {
         _databaseService.InitializeTable<TelephoneBankingStatusTopic>("/Users/builduser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/TelephoneBankingTopicsDataService.cs", "Initialize", 28);
      }
    
      public async Task<IList<TelephoneBankingStatusTopic>> GetTelephoneBankingStatusTopics()
      {
      
         // A null filter reads the whole table.
         return await _databaseService.GetAll<TelephoneBankingStatusTopic>(filter: null, "/Users/builduser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/TelephoneBankingTopicsDataService.cs", "GetTelephoneBankingStatusTopics", 33).ConfigureAwait(false);
      }

      public async Task AddTelephoneBankingStatusTopics(IList<TelephoneBankingStatusTopic> telephoneBankingStatusTopics)
      {
        // Existing topics are read first so all of them can be deleted, making this a replacement
        // rather than a merge: with three stored topics for contacts 1 and 2 and a new list of two
        // for contact 3, only those two remain.
        var result =
          await
            _databaseService.GetAll<TelephoneBankingStatusTopic>(filter: null, "/Users/builduser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/TelephoneBankingTopicsDataService.cs", "AddTelephoneBankingStatusTopics", 39).ConfigureAwait(false);

        // A null or empty read skips the delete call entirely.
        if (result != null)
        {
          if (result.Count > 0)
          {
            await
              _databaseService.DeleteAll<TelephoneBankingStatusTopic>(result, "/Users/builduser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/TelephoneBankingTopicsDataService.cs", "AddTelephoneBankingStatusTopics", 42);
          }
        }

        // Runs only after the delete, so an empty list leaves the table empty.
        await _databaseService.InsertOrReplaceAll(telephoneBankingStatusTopics, "/Users/builduser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/TelephoneBankingTopicsDataService.cs", "AddTelephoneBankingStatusTopics", 44).ConfigureAwait(false);
      }

      public async Task RemoveTelephoneBankingStatusTopic(
      int bankContactId
      )
      {
           // Covers both the read and the delete, so a failure in either surfaces as
           // UnexpectedDatabaseException carrying the contact id, with the original exception as
           // inner.
           try
           {
             var bankContacts =
               await
                 _databaseService.GetAll<TelephoneBankingStatusTopic>(
                   telephoneBankingStatusTopic => telephoneBankingStatusTopic.BankContactId == bankContactId
                     ,
                     "/Users/builduser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/TelephoneBankingTopicsDataService.cs", "RemoveTelephoneBankingStatusTopic", 51).ConfigureAwait(false);

             if (bankContacts != null)
             {
               // When no rows match the contact, nothing is deleted and no exception is raised.
               if (bankContacts.Count > 0)
               {
                 await _databaseService.DeleteAll(bankContacts, "/Users/builduser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/TelephoneBankingTopicsDataService.cs", "RemoveTelephoneBankingStatusTopic", 52).ConfigureAwait(false);
               }
             }
           }
           catch (Exception ex)
           {
             throw new UnexpectedDatabaseException(string.Format("Failed to remove Telephone Banking Status Topics for bank-contact with id '{0}'", bankContactId),ex);
           }
      }

      public async Task<IList<TelephoneBankingStatusTopic>> GetTelephoneBankingStatusTopicByBankContactId(
      int bankContactId)
      {
        // Not wrapped in try, so database errors reach the caller as the service throws them.
        return await _databaseService.GetAll<TelephoneBankingStatusTopic>((telephoneBankingStatusTopic) => telephoneBankingStatusTopic.BankContactId == bankContactId, "/Users/builduser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/TelephoneBankingTopicsDataService.cs", "GetTelephoneBankingStatusTopicByBankContactId", 64).ConfigureAwait(false);
      }

      #endregion
  }

}
