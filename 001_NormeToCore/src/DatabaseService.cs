/*
 * Stores and loads SQLite-mapped objects of BaseDatabaseObject subtypes. Each read or write runs
 * on the thread pool through the helper service, and the caller's file, line and member are logged
 * around it. Before a write, properties marked with EncryptedFieldAttribute are gathered into a
 * JSON dictionary, encrypted with a key-encryption key and the object's EncryptionContext, and put
 * in EncryptedData for the insert. After a read, EncryptedData is decrypted, deserialized into the
 * same type, and its marked properties are copied onto the loaded object. Types marked
 * StaticallyEncryptedAttribute use the key held in a field; all other types use the master key
 * service's key. EncryptedData is cleared after each encrypted write and each decryption, so it
 * holds a value only while a row is being written or converted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using MvvmCross.Platform;

using DDBAC.Net;

using Newtonsoft.Json;

using MvvmCross.Plugins.Json;

using QuasaDex.Data.Sqlite;

using SQLite;

namespace NormeTo.Core
{
    /// <summary>
    /// On failure, the task-returning methods log the exception and complete without faulting.
    /// Callers therefore receive default values, such as null lists or objects and 0 counts,
    /// instead of an exception.
    /// </summary>
    public class DatabaseService : IDatabaseService
    {
        private readonly IConfigurationService       configurationService;
        private readonly INMDatabaseHelperService    databaseHelperService;
        private readonly INMDatabaseFileService      databaseFileService;
        private readonly IMasterKeyService           masterKeyService;
        private readonly ICryptoService              cryptoService;
        private readonly JsonSerializerSettings      jsonSerializerSettings;
        /// <summary>
        /// Source of the per-task numbers that pair a task's start and end log lines. A number is
        /// drawn on the calling thread when the task is created, before it is scheduled.
        /// </summary>
        private readonly Random                      random = new Random();
        /// <summary>
        /// Shared by both ProcessEncryption overloads, so at most one encrypt, write and clear
        /// sequence runs at a time in this instance.
        /// </summary>
        private readonly object                      encryptionLock = new object();
        /// <summary>
        /// Key-encryption key used instead of the master key for types that carry
        /// StaticallyEncryptedAttribute. It is used both when encrypting and when decrypting.
        /// </summary>
        private readonly byte[]                      protoMasterKEK = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=");

        public DatabaseService(IConfigurationService configurationService, INMDatabaseHelperService databaseHelperService, INMDatabaseFileService databaseFileService, IMasterKeyService masterKeyService, ICryptoService cryptoService)
        {
            this.configurationService = configurationService;
            this.databaseHelperService = databaseHelperService;
            this.databaseFileService = databaseFileService;
            this.masterKeyService = masterKeyService;
            this.cryptoService = cryptoService;

            // The same settings serve encryption and decryption, so every converter must read back
            // what it writes. BACSecureString values go through the nested converter, enums
            // through MvxEnumJsonConverter, and dates are written in ISO form without indentation.
            // Changing these settings changes the JSON inside rows that are already stored, and
            // those rows must still deserialize.
            this.jsonSerializerSettings = new JsonSerializerSettings
            {
                Converters = new List<JsonConverter> { new MvxEnumJsonConverter(), 
                                                       new BACSecureStringConverter() },
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                Formatting = Formatting.None,
            };
        }

        #region public methods of IDatabaseService

        /// <summary>
        /// Unlike the other public methods, this runs synchronously on the calling thread and is
        /// not wrapped in a task, so exceptions from the helper or from table creation reach the
        /// caller. sqlite-net's CreateTable creates the table for TObject's mapping or adds missing
        /// columns to an existing table.
        /// </summary>
        public void InitializeTable<TObject>([CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
            where TObject : BaseDatabaseObject, new()
        {
            this.LogInformation("+ <Calling Thread> executing InitializeTable called from {0}:{1} in {2}()", 
                                Path.GetFileName(callerFilePath), 
                                callerLineNumber, 
                                callerMemberName
            );
            this.databaseHelperService.RunWriteAction(
                sqliteConnection => sqliteConnection.CreateTable<TObject>()
            );
            this.LogInformation("- <Calling Thread> finished InitializeTable");
        }

        /// <summary>
        /// Loads one row by primary key on the thread pool and decrypts its marked fields.
        /// sqlite-net's Get throws when no row matches; CreateTaskForAction logs that and the task
        /// yields null.
        /// </summary>
        public Task<TObject> Get<TObject>(object primaryKey, 
                                          [CallerFilePath] string callerFilePath       = "", 
                                          [CallerMemberName] string callerMemberName   = "", 
                                          [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTaskForAction<TObject>(
                () => {
                    // Decryption runs after RunReadAction has returned, outside the read action.
                    // Both GetAll overloads decrypt inside it instead.
                    return this.ProcessDecryption<TObject>(
                        this.databaseHelperService.RunReadAction<TObject>(
                            sqliteConnection => sqliteConnection.Get<TObject>(primaryKey)
                        )
                    );
                },
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "Get"
            );
        }

        /// <summary>
        /// A null filter returns every row of the table. A non-null filter is translated to SQL by
        /// sqlite-net's TableQuery, so it runs against stored column values.
        /// </summary>
        public Task<IList<TObject>> GetAll<TObject>(Expression<Func<TObject, bool>> filter     = null,
                                                                                 [CallerFilePath] string callerFilePath       = "", 
                                                                                 [CallerMemberName] string callerMemberName   = "", 
                                                                                 [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTaskForAction<IList<TObject>>(
                () => {
                    return this.databaseHelperService.RunReadAction<List<TObject>>(
                        sqliteConnection => {
                            var tableQuery = sqliteConnection.Table<TObject>();

                            if (filter != null)
                            {
                                tableQuery = tableQuery.Where(filter);
                            }

                            // ToList executes the query. Each materialized object is then
                            // decrypted before the read action returns, so the list holds plain
                            // values with EncryptedData cleared.
                            var resultList = tableQuery.ToList();

                            foreach (TObject resultObject in resultList)
                            {
                                this.ProcessDecryption(resultObject);
                            }

                            return resultList;
                        }
                    );
                },
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "GetAll"
            );
        }

        /// <summary>
        /// Runs the SQL text as given and maps result columns onto TObject properties by name. If
        /// the query does not select EncryptedData, it stays null and ProcessDecryption returns the
        /// objects unchanged, leaving marked properties at their defaults.
        /// </summary>
        public Task<IList<TObject>> GetAll<TObject>(string query,
                                                                                 [CallerFilePath] string callerFilePath       = "", 
                                                                                 [CallerMemberName] string callerMemberName   = "", 
                                                                                 [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTaskForAction<IList<TObject>>(
                () => {
                    return this.databaseHelperService.RunReadAction<List<TObject>>(
                        sqliteConnection => {
                            var resultList = sqliteConnection.Query<TObject>(query).ToList();

                            foreach (TObject resultObject in resultList)
                            {
                                this.ProcessDecryption(resultObject);
                            }

                            return resultList;
                        }
                    );
                },
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "GetAll"
            );
        }

        /// <summary>
        /// Encrypts obj and writes it under the encryption lock, replacing any row with the same
        /// primary key.
        /// </summary>
        public Task InsertOrReplace<TObject>(TObject obj, 
                                             [CallerFilePath] string callerFilePath       = "", 
                                             [CallerMemberName] string callerMemberName   = "", 
                                             [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTask(
                () => {
                    this.ProcessEncryption(
                        obj, 
                        dbObj => {
                            this.databaseHelperService.RunWriteAction(
                                sqliteConnection => {
                                    // Passing dbObj.GetType() maps the runtime type, so an
                                    // instance of a subclass of TObject is written to the
                                    // subclass's table rather than TObject's.
                                    sqliteConnection.Insert(dbObj, "OR REPLACE", dbObj.GetType());
                                }
                            );
                        }
                    );
                },
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "InsertOrReplace"
            );
        }

        /// <summary>
        /// All objects are encrypted first and then written together, and afterwards each one's
        /// EncryptedData is cleared. If any encryption throws, none of the objects is written.
        /// </summary>
        public Task InsertOrReplaceAll<TObject>(IEnumerable<TObject> objects, 
                                                [CallerFilePath] string callerFilePath       = "", 
                                                [CallerMemberName] string callerMemberName   = "", 
                                                [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTask(
                () => {
                    this.ProcessEncryption(
                        objects,
                        dbObjs => {
                            this.databaseHelperService.RunWriteAction(
                                sqliteConnection => {
                                    // The true argument makes sqlite-net run all inserts in one
                                    // transaction, so either every object is written or none is.
                                    sqliteConnection.InsertAll(dbObjs, "OR REPLACE", true);
                                }
                            );
                        }
                    );
                },
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "InsertOrReplaceAll"
            );
        }

        /// <summary>
        /// Deletes by primary key using TObject's table mapping. No encryption is involved because
        /// only the key is needed, and a key with no matching row simply deletes nothing.
        /// </summary>
        public Task Delete<TObject>(object primaryKey, 
                                    [CallerFilePath] string callerFilePath       = "", 
                                    [CallerMemberName] string callerMemberName   = "", 
                                    [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTask(
                () => {
                    this.databaseHelperService.RunWriteAction(
                        sqliteConnection => sqliteConnection.Delete<TObject>(primaryKey)
                    );
                },
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "Delete"
            );
        }

        public Task DeleteAll<TObject>(IEnumerable<object> primaryKeys, 
                                       [CallerFilePath] string callerFilePath       = "", 
                                       [CallerMemberName] string callerMemberName   = "", 
                                       [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTask(
                () => {
                    this.databaseHelperService.RunWriteAction(
                        sqliteConnection =>  {
                            // The transaction commits the per-key deletes together, and if one
                            // throws, the earlier ones are rolled back. An empty sequence commits
                            // an empty transaction.
                            sqliteConnection.RunInTransaction(() => {
                                // since there is no API for deleteAll, we have to it one by one...
                                foreach (var primaryKey in primaryKeys)
                                {
                                    sqliteConnection.Delete<TObject>(primaryKey);
                                }
                            });
                        }
                    );
                },
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "DeleteAll"
            );
        }

        /// <summary>
        /// Deletes the row matching obj's primary key. sqlite-net resolves the table from the
        /// object's runtime type, which must have a primary key.
        /// </summary>
        public Task Delete<TObject>(TObject obj,
                                    [CallerFilePath] string callerFilePath       = "", 
                                    [CallerMemberName] string callerMemberName   = "", 
                                    [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTask(
                () => {
                    this.databaseHelperService.RunWriteAction(
                        sqliteConnection => sqliteConnection.Delete(obj)
                    );
                },
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "Delete"
            );
        }

        public Task DeleteAll<TObject>(IEnumerable<TObject> objects, 
                                       [CallerFilePath] string callerFilePath       = "", 
                                       [CallerMemberName] string callerMemberName   = "", 
                                       [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTask(
                () => {
                    this.databaseHelperService.RunWriteAction(
                        sqliteConnection =>  {
                            // As in the key-based overload, all deletes share one transaction.
                            // Objects are matched only by primary key, so their other properties
                            // need not equal the stored row.
                            sqliteConnection.RunInTransaction(() => {
                                // since there is no API for deleteAll, we have to it one by one...
                                foreach (var primaryObject in objects)
                                {
                                    sqliteConnection.Delete(primaryObject);
                                }
                            });
                        }
                    );
                },
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "DeleteAll"
            );
        }

        /// <summary>
        /// Removes every row of TObject's table but keeps the table itself. ResetAllData, by
        /// contrast, deletes the whole database file.
        /// </summary>
        public Task DeleteAll<TObject>([CallerFilePath] string callerFilePath       = "", 
                                       [CallerMemberName] string callerMemberName   = "", 
                                       [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTask(
                () => {
                    this.databaseHelperService.RunWriteAction(
                        sqliteConnection => {
                            sqliteConnection.RunInTransaction(
                                () => {
                                    sqliteConnection.DeleteAll<TObject>();
                                }
                            );
                        }
                    );
                },
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "DeleteAll"
            );
        }

        /// <summary>
        /// Counts rows with a SQL count over TObject's table, so nothing is loaded or decrypted. On
        /// failure the task yields 0, the default for int.
        /// </summary>
        public Task<int> GetRowCount<TObject>([CallerFilePath] string callerFilePath       = "", 
                                              [CallerMemberName] string callerMemberName   = "", 
                                              [CallerLineNumber] int callerLineNumber      = 0)
            where TObject : BaseDatabaseObject, new()
        {
            return this.CreateTaskForAction<int>(
                () => this.databaseHelperService.RunReadAction(
                    sqliteConnection => sqliteConnection.Table<TObject>().Count()
                ),
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "GetRowCount"
            );
        }

        /// <summary>
        /// Passes the parameterless HardReset as the task's action. The file deletion therefore
        /// runs on the thread pool, and its failures are only logged.
        /// </summary>
        public Task ResetAllData([CallerFilePath] string callerFilePath       = "", 
                                 [CallerMemberName] string callerMemberName   = "", 
                                 [CallerLineNumber] int callerLineNumber      = 0)
        {
            return this.CreateTask(
                this.HardReset,
                callerFilePath,
                callerMemberName,
                callerLineNumber,
                "ResetAllData"
            );
        }

        #endregion

        #region private methods

        /// <summary>
        /// Creates a Task wrapping the passed action. A new id will be generated for every task, which will then also be included in the log output
        /// of the execution of the task.
        /// </summary>
        /// <returns>The Task instance containig the <param name="action"/></returns>
        /// <param name="action">Action.</param>
        /// <param name="callerFilePath">Caller file path.</param>
        /// <param name="callerMemberName">Caller member name.</param>
        /// <param name="callerLineNumber">Caller line number.</param>
        /// <param name="methodName">Name of the executed database method.</param>
        private Task CreateTask(Action action, string callerFilePath, string callerMemberName, int callerLineNumber, [CallerMemberName] string methodName = "")
        {
            // create an unique database id to track sequential calls
            int taskNumber = random.Next();

            // The wrapped body runs on the thread pool, so the caller's thread only draws the task
            // number and schedules the work.
            return Task.Run(() => {
                try
                {
                    this.LogInformation("+ <Task:{0}> executing {1} called from {2}:{3} in {4}()", 
                        taskNumber, 
                        methodName, 
                        Path.GetFileName(callerFilePath), 
                        callerLineNumber, 
                        callerMemberName);

                    // Any exception from the action is caught below and logged (only when database
                    // logging is on). It is not rethrown, so the returned task completes
                    // successfully either way.
                    action();

                    this.LogInformation("- <Task:{0}> finished executing {1}", 
                                         taskNumber, 
                                         methodName);
                }
                catch (Exception e)
                {
                    this.LogInformation("- <Task:{0}> faulted executing {1} with exception {2}", 
                                         taskNumber, 
                                         methodName, e);
                }
            });
        }

        /// <summary>
        /// Creates a Task wrapping <paramref name="action"/> returning an <typeparamref name="TResult"/>. 
        /// A new id will be generated for every task, which will then also be included in the log output of the execution of the task.
        /// </summary>
        /// <returns>The Task instance containig the <param name="action"/></returns>
        /// <param name="action">Action.</param>
        /// <param name="callerFilePath">Caller file path.</param>
        /// <param name="callerMemberName">Caller member name.</param>
        /// <param name="callerLineNumber">Caller line number.</param>
        /// <param name="methodName">Name of the executed database method.</param>
        private Task<TResult> CreateTaskForAction<TResult>(Func<TResult> action, 
                                                           string callerFilePath, 
                                                           string callerMemberName, 
                                                           int callerLineNumber, 
                                                           [CallerMemberName] string methodName = "")
        {
            // create an unique database id to track sequential calls
            int taskNumber = random.Next();

            // Same wrapping as CreateTask, except that the action's result becomes the task's
            // result.
            return Task.Run(() => {
                try
                {
                    this.LogInformation("+ <Task:{0}> executing {1} called from {2}:{3} in {4}()", 
                        taskNumber, 
                        methodName, 
                        Path.GetFileName(callerFilePath), 
                        callerLineNumber, 
                        callerMemberName);

                    TResult result = action();

                    this.LogInformation("- <Task:{0}> finished executing {1}", taskNumber, methodName);

                    return result;
                }
                catch (Exception e)
                {
                    this.LogInformation("- <Task:{0}> faulted executing {1} with exception {2}", 
                                         taskNumber, 
                                         methodName, e);
                }

                // Reached only when the action threw. A failed Get or GetAll therefore yields
                // null, and a failed GetRowCount yields 0.
                return default(TResult);
            });
        }

        /// <summary>
        /// Log regular logs if <paramref name="configurationService"/>'s UseDatabaseLogging setting is true.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="args">Arguments.</param>
        private void LogInformation(string message, params object[] args)
        {
            // The setting is read on every call, so changing UseDatabaseLogging at runtime affects
            // the next message. The arguments have already been evaluated by the caller.
            if (!this.configurationService.UseDatabaseLogging)
            {
                return;
            }

            // The prefix is joined to the message before formatting, so it becomes part of the
            // format string. Placeholders such as {0} are filled from args, and an exception
            // argument is formatted through its ToString.
            Mvx.Trace(string.Format("[DATABASE] " + message, args));
        }

        /// <summary>
        /// Decrypt this instance.
        /// </summary>
        protected S ProcessDecryption<S>(S obj) where S : BaseDatabaseObject
        {
            try
            {
                // Rows whose EncryptedData is null are returned as loaded. This includes types
                // with no marked properties, since EncryptData leaves the field unset for them.
                if (obj.EncryptedData == null)
                {
                    return obj;
                }

                byte[] kek;

                // The key must be chosen by the same rule as in EncryptData, or stored rows cannot
                // be decrypted. The attribute is looked up on the runtime type.
                if (obj.GetType().GetTypeInfo().IsDefined(typeof(StaticallyEncryptedAttribute)))
                {
                    kek = this.protoMasterKEK;
                }
                else
                {
                    kek = this.masterKeyService.GetMasterKey();
                }

                // The object's EncryptionContext at load time must equal the one EncryptData used
                // when the row was written, because both are passed to the crypto service.
                var result = this.cryptoService.Decrypt(
                    obj.EncryptedData,
                    kek,
                    obj.EncryptionContext
                );

                // The decrypted JSON is a dictionary keyed by property names, so deserializing it
                // as S fills only those properties of a fresh S. For example, a type with marked
                // properties A and B is stored as {"A":…,"B":…}, and decResult receives exactly A
                // and B.
                var decResult = JsonConvert.DeserializeObject<S>(Encoding.UTF8.GetString(result, 0, result.Length), this.jsonSerializerSettings);

                // Copying only the marked properties keeps obj's plain columns as they were loaded
                // from the row.
                foreach (var propInfo in obj.GetType().GetRuntimeProperties().Where(pi => pi.IsDefined(typeof(EncryptedFieldAttribute))))
                {
                    propInfo.SetValue(obj, propInfo.GetValue(decResult));
                }
            }
            finally
            {
                // Runs even when decryption or deserialization throws, so the ciphertext does not
                // stay on the object. The exception still propagates to the caller's task wrapper.
                obj.EncryptedData = null;
            }

            return obj;
        }

        /// <summary>
        /// Gathers the marked properties of the runtime type into a dictionary keyed by property
        /// name. Their values are serialized together into one ciphertext.
        /// </summary>
        protected void EncryptData<S>(S obj) where S : BaseDatabaseObject
        {
            var encryptedFieldsDict = new Dictionary<string, object>();

            foreach (var propInfo in obj.GetType().GetRuntimeProperties().Where(pi => pi.IsDefined(typeof(EncryptedFieldAttribute))))
            {
                encryptedFieldsDict[propInfo.Name] = propInfo.GetValue(obj);
            }

            // A type with no marked properties leaves EncryptedData untouched and is written with
            // only its plain columns.
            if (encryptedFieldsDict.Count <= 0)
            {
                return;
            }

            byte[] kek;

            // Same key rule as ProcessDecryption, and likewise based on the runtime type rather
            // than on S.
            if (obj.GetType().GetTypeInfo().IsDefined(typeof(StaticallyEncryptedAttribute)))
            {
                kek = this.protoMasterKEK;
            }
            else
            {
                kek = this.masterKeyService.GetMasterKey();
            }

            // The dictionary is serialized with the shared settings, so BACSecureString values are
            // written as their decrypted bytes inside the JSON that is then encrypted.
            obj.EncryptedData = this.cryptoService.Encrypt(
                Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(encryptedFieldsDict, this.jsonSerializerSettings)),
                kek,
                obj.EncryptionContext
            );
        }

        /// <summary>
        /// Encrypts the object, runs dbAction while the object carries EncryptedData, and clears
        /// EncryptedData in the finally block even if the write throws.
        /// </summary>
        protected void ProcessEncryption<S>(S obj, Action<S> dbAction) where S : BaseDatabaseObject
        {
            // the encrypted data lives on the object until it is written: two writes of one object must not interleave
            lock (this.encryptionLock)
            try
            {
                // Must run before dbAction, because the insert stores whatever EncryptedData holds
                // at that moment.
                this.EncryptData(obj);

                dbAction(obj);
            }
            finally
            {
                obj.EncryptedData = null;
            }
        }

        /// <summary>
        /// Batch form: the whole encrypt, write and clear sequence for the collection runs under
        /// one hold of the lock.
        /// </summary>
        protected void ProcessEncryption<S>(IEnumerable<S> objs, Action<IEnumerable<S>> dbAction) where S : BaseDatabaseObject
        {
            // the encrypted data lives on the object until it is written: two writes of one object must not interleave
            lock (this.encryptionLock)
            try
            {
                // Every object is encrypted before dbAction receives the collection, so a batch
                // insert writes all the ciphertexts in one go.
                foreach (var obj in objs)
                {
                    this.EncryptData(obj);
                }

                dbAction(objs);
            }
            finally 
            {
                // Clears every object, including any that were never encrypted because an earlier
                // EncryptData threw.
                foreach (var obj in objs)
                {
                    obj.EncryptedData = null;
                }
            }
        }

        /// <summary>
        /// Runs inside a write action so the helper supplies the connection whose path names the
        /// file to delete. The method group resolves to the overload that takes a connection.
        /// </summary>
        private void HardReset()
        {
            this.databaseHelperService.RunWriteAction(this.HardReset);
        }

        /// <summary>
        /// Deletes the whole database file through the file service, which removes every table
        /// rather than only the rows.
        /// </summary>
        private void HardReset(SQLiteConnection sqliteConnection)
        {
            this.databaseFileService.Delete(sqliteConnection.DatabasePath);
        }

        #endregion

        /// <summary>
        /// Converts BACSecureString values inside the JSON of the marked fields.
        /// </summary>
        private class BACSecureStringConverter : JsonConverter<BACSecureString>
        {
            /// <summary>
            /// Json.NET writes a byte array as a base64 string and a null value as JSON null.
            /// </summary>
            public override void WriteJson(JsonWriter writer, BACSecureString value, JsonSerializer serializer)
            {
                writer.WriteValue(value != null ? value.GetDecryptedBytes() : null);
            }

            public override BACSecureString ReadJson(JsonReader reader, Type objectType, BACSecureString existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                // Some readers already supply the value as bytes, and that case is handled first.
                var bytes = reader.Value as byte[];

                if (bytes != null)
                {
                    var secureString = new BACSecureString(bytes);
                    // The reader's array is wiped once the secure string has been built from it.
                    Array.Clear(bytes, 0, bytes.Length);
                    return secureString;
                }

                // For text JSON the value is the base64 string written by WriteJson. A JSON null
                // results in a null property.
                var base64String = reader.Value as string;

                if (base64String == null)
                {
                    return null;
                }

                return new BACSecureString(Convert.FromBase64String(base64String));
            }
        }
    }
}
