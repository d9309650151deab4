using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace QuasaDex.Data.Sqlite
{
    /// <summary>
    /// Reads tables of <see cref="NMDatabaseObject"/> classes, converting their [NMHookConverter] columns back.
    /// </summary>
    public interface INMDatabaseService
    {
        IList<T> GetAll<T>(Expression<Func<T, bool>> filter) where T : NMDatabaseObject, new();
    }
}
