/*
 * Declares generic access to database tables of BaseDatabaseObject subclasses: setting up a table,
 * reading by primary key, filter expression or query string, inserting or replacing, deleting and
 * counting rows, plus resetting all stores. Each member ends with optional CallerFilePath,
 * CallerMemberName and CallerLineNumber parameters, which the compiler fills with the call site
 * whenever a caller leaves them out. This lets an implementation tell where a call came from. The
 * new() constraint lets implementations create TObject instances themselves.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using SQLite;

namespace NormeTo.Core
{
	public interface IDatabaseService
	{
		/// <summary>
		/// InitializeTable is the only synchronous member here; all others return a Task.
		/// </summary>
		void InitializeTable<TObject>([CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		Task<TObject> Get<TObject>(object primaryKey, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		/// <summary>
		/// Because filter defaults to null, a call to GetAll&lt;T&gt;() with no arguments binds to
		/// this overload and not to the query-string one, whose query parameter is required.
		/// </summary>
		Task<IList<TObject>> GetAll<TObject>(Expression<Func<TObject, bool>> filter = null, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		/// <summary>
		/// A string argument selects this overload, since a string does not convert to an
		/// Expression.
		/// </summary>
		Task<IList<TObject>> GetAll<TObject>(string query, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		Task InsertOrReplace<TObject>(TObject obj, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		Task InsertOrReplaceAll<TObject>(IEnumerable<TObject> objects, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		/// <summary>
		/// Passing a TObject picks the Delete overload that takes TObject, because that is a better
		/// conversion than object; any other value goes to this primary-key overload.
		/// </summary>
		Task Delete<TObject>(object primaryKey, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		/// <summary>
		/// IEnumerable&lt;T&gt; is covariant, so a List&lt;TObject&gt; converts to both DeleteAll
		/// overloads; overload resolution prefers the more specific IEnumerable&lt;TObject&gt;, and
		/// only other sequences land here as keys.
		/// </summary>
		Task DeleteAll<TObject>(IEnumerable<object> primaryKeys, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		Task Delete<TObject>(TObject obj, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		Task DeleteAll<TObject>(IEnumerable<TObject> objects, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		/// <summary>
		/// The parameterless DeleteAll takes no keys or objects at all, only the caller-info
		/// defaults.
		/// </summary>
		Task DeleteAll<TObject>([CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		/// <summary>
		/// Returns the row count for the TObject table as an int.
		/// </summary>
		Task<int> GetRowCount<TObject>([CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0) where TObject : BaseDatabaseObject, new();

		/// <summary>
		/// Resets all data stores to their initial state.
		/// </summary>
		Task ResetAllData([CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0);
	}
}
