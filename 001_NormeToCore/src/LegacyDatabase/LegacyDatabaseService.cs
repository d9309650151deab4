/*
 * Runs queries of the injected database service on thread-pool tasks through Execute, which logs
 * the start, the finish or the failure of each query. Each log line carries a random task id and
 * the caller's file, line and member, which the compiler fills in through the caller attributes.
 * GetAll passes its filter to the database service's GetAll inside Execute. A failed query is
 * logged and swallowed, so the task still completes normally, and its result is default(T), which
 * for the list type is null. Log writes only while the configuration's UseDatabaseLogging flag is
 * on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Platform;
using QuasaDex.Data.Sqlite;

namespace NormeTo.Core.LegacyDatabase
{
    public class LegacyDatabaseService : ILegacyDatabaseService
    {
        private readonly IConfigurationService _configurationService;
        private readonly INMDatabaseService _databaseService;
        private readonly Random _random = new Random();

        public LegacyDatabaseService(IConfigurationService configurationService, INMDatabaseService databaseService)
        {
            _configurationService = configurationService;
            _databaseService = databaseService;
        }
        /// <summary>
        /// The caller attributes record the code that calls GetAll, not this method, and a null
        /// filter is passed on unchanged.
        /// </summary>
        public Task<IList<TObject>> GetAll<TObject>(Expression<Func<TObject, bool>> filter = null, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : NMDatabaseObject, new()
        {
            return Execute(() => _databaseService.GetAll(filter), callerFilePath, callerMemberName, callerLineNumber);
        }

        /// <summary>
        /// operationName is left to its default, so the compiler supplies the calling method's
        /// name, for example "GetAll".
        /// </summary>
        private Task<T> Execute<T>(Func<T> func, string callerFilePath, string callerMemberName, int callerLineNumber, [CallerMemberName] string operationName = "")
        {
            // The id only pairs the start and end log lines, and two tasks may draw the same
            // number.
            var taskId = _random.Next();
            return Task.Run(() =>
            {
                try
                {
                    // Path.GetFileName shortens the caller path to its file name, so
                    // "src/Data/Foo.cs" is logged as "Foo.cs".
                    Log("+ <Task:{0}> executing {1} called from {2}:{3} in {4}()", taskId, operationName, Path.GetFileName(callerFilePath), callerLineNumber, callerMemberName);
                    var result = func();
                    Log("- <Task:{0}> finished executing {1}", taskId, operationName);
                    return result;
                }
                catch (Exception exception)
                {
                    Log("- <Task:{0}> faulted executing {1} with exception {2}", taskId, operationName, exception);
                    // Callers must check for null, because a failure does not fault the returned
                    // task.
                    return default(T);
                }
            });
        }

        private void Log(string message, params object[] args)
        {
            // The flag is read on every call, so logging can be switched on or off between two
            // messages of one task.
            if (_configurationService.UseDatabaseLogging)
            {
                Mvx.Trace(string.Format("[DATABASE] " + message, args));
            }
        }
    }
}
