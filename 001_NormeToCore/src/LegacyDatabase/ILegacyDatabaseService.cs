/*
 * Generic query over the legacy SQLite database. GetAll returns objects of any NMDatabaseObject
 * type that has a parameterless constructor, optionally narrowed by an expression filter.
 */
using QuasaDex.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace NormeTo.Core.LegacyDatabase
{
    public interface ILegacyDatabaseService
    {
        /// <summary>
        /// Caller file, member and line are filled in automatically at each call site, so callers
        /// pass only the filter.
        /// </summary>
        Task<IList<TObject>> GetAll<TObject>(Expression<Func<TObject, bool>> filter = null,
          [CallerFilePath] string callerFilePath = "",
          [CallerMemberName] string callerMemberName = "",
          [CallerLineNumber] int callerLineNumber = 0) where TObject : NMDatabaseObject, new();
    }
}
