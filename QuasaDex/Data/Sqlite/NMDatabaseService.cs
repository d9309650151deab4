/*
 * Reads every row of a sqlite-net mapped table into new objects, then filters them in memory.
 * GetAll runs ReadTable inside the helper's read action, so the read holds that helper's lock.
 * ReadTable matches each result column by name to the table mapping and skips unmapped columns and
 * SQL NULLs. A column whose property has the hook attribute is decoded by a converter, with one
 * converter instance per type for each read; any other column is read by ReadColumn according to
 * its mapped .NET type. The prepared statement is finalized even when reading throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SQLite;

namespace QuasaDex.Data.Sqlite
{
    /// <summary>
    /// Reads <see cref="NMDatabaseObject"/> tables on the connection of the <see cref="INMDatabaseHelperService"/>.
    /// Plain columns are read as sqlite-net stores them; a column whose property carries [NMHookConverter] holds a
    /// blob that the named converter turns back into the property's value (sqlite-net itself cannot map those types).
    /// </summary>
    public class NMDatabaseService : INMDatabaseService
    {
        private readonly INMDatabaseHelperService _databaseHelperService;

        public NMDatabaseService(INMDatabaseHelperService databaseHelperService)
        {
            _databaseHelperService = databaseHelperService;
        }

        public IList<T> GetAll<T>(Expression<Func<T, bool>> filter) where T : NMDatabaseObject, new()
        {
            // The whole table is read under the helper's lock, whatever the filter.
            var result = _databaseHelperService.RunReadAction(connection => ReadTable<T>(connection));

            if (filter != null)
            {
                // The filter is compiled on every call and runs on the objects after the lock is
                // released, not in SQL; a null filter returns every row.
                result = result.Where(filter.Compile()).ToList();
            }

            return result;
        }

        private static List<T> ReadTable<T>(SQLiteConnection connection) where T : NMDatabaseObject, new()
        {
            var mapping = connection.GetMapping(typeof(T));
            // Scoped to this call, so each read creates its converters anew.
            var converters = new Dictionary<Type, INMHookConverter>();
            var result = new List<T>();

            // The table name is double-quoted so that names with spaces or keywords still parse;
            // select * gives the table's own column order.
            var statement = SQLite3.Prepare2(connection.Handle, "select * from \"" + mapping.TableName + "\"");
            try
            {
                var columnCount = SQLite3.ColumnCount(statement);
                var columns = new TableMapping.Column[columnCount];
                var hookConverterTypes = new Type[columnCount];

                for (var index = 0; index < columnCount; index++)
                {
                    // A table column that has no mapped property gets null here and is skipped on
                    // every row.
                    columns[index] = mapping.FindColumn(SQLite3.ColumnName16(statement, index));

                    if (columns[index] != null)
                    {
                        // The attribute is looked up once per column, before any row is read, and
                        // inherited attributes count.
                        var hookConverterAttribute = columns[index].PropertyInfo.GetCustomAttribute<NMHookConverterAttribute>(true);
                        if (hookConverterAttribute != null)
                        {
                            hookConverterTypes[index] = hookConverterAttribute.ConverterType;
                        }
                    }
                }

                // Any result other than Row ends the loop, and the rows read so far are returned.
                while (SQLite3.Step(statement) == SQLite3.Result.Row)
                {
                    var databaseObject = new T();

                    for (var index = 0; index < columnCount; index++)
                    {
                        var column = columns[index];
                        // A skipped column keeps whatever value new T() gave its property.
                        if (column == null || SQLite3.ColumnType(statement, index) == SQLite3.ColType.Null)
                        {
                            continue;
                        }

                        if (hookConverterTypes[index] != null)
                        {
                            var converter = GetConverter(converters, hookConverterTypes[index]);
                            // The converter gets the property's declared type and the raw blob.
                            var value = converter.DeserializeObject(column.PropertyInfo.PropertyType, SQLite3.ColumnByteArray(statement, index));
                            column.SetValue(databaseObject, value);
                        }
                        else
                        {
                            column.SetValue(databaseObject, ReadColumn(connection, statement, index, column));
                        }
                    }

                    result.Add(databaseObject);
                }
            }
            finally
            {
                // Runs even when a converter, SetValue or a conversion throws, so the statement is
                // never left open.
                SQLite3.Finalize(statement);
            }

            return result;
        }

        private static INMHookConverter GetConverter(IDictionary<Type, INMHookConverter> converters, Type converterType)
        {
            INMHookConverter converter;
            if (!converters.TryGetValue(converterType, out converter))
            {
                // Needs a parameterless constructor; the cache limits each converter type to one
                // instance per read.
                converter = (INMHookConverter)Activator.CreateInstance(converterType);
                converters[converterType] = converter;
            }

            return converter;
        }

        private static object ReadColumn(SQLiteConnection connection, SQLitePCL.sqlite3_stmt statement, int index, TableMapping.Column column)
        {
            var type = column.ColumnType;
            var storedType = SQLite3.ColumnType(statement, index);

            if (type == typeof(string))
            {
                return SQLite3.ColumnString(statement, index);
            }

            if (type == typeof(byte[]))
            {
                return SQLite3.ColumnByteArray(statement, index);
            }

            if (type == typeof(bool))
            {
                // Booleans are integers; any nonzero value, such as 2, reads as true.
                return SQLite3.ColumnInt64(statement, index) != 0;
            }

            if (type.IsEnum)
            {
                // Text is parsed ignoring case, so "red" matches Red; otherwise the integer is the
                // enum's value.
                if (storedType == SQLite3.ColType.Text)
                {
                    return Enum.Parse(type, SQLite3.ColumnString(statement, index), true);
                }

                return Enum.ToObject(type, SQLite3.ColumnInt64(statement, index));
            }

            if (type == typeof(DateTime))
            {
                if (storedType == SQLite3.ColType.Text)
                {
                    var text = SQLite3.ColumnString(statement, index);
                    DateTime parsed;
                    // The connection's own format is tried first; any other text falls back to a
                    // general invariant-culture parse, which throws if that also fails.
                    if (DateTime.TryParseExact(text, connection.DateTimeStringFormat, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out parsed))
                    {
                        return parsed;
                    }

                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                }

                // A stored integer is taken as ticks, so 0 becomes DateTime.MinValue.
                return new DateTime(SQLite3.ColumnInt64(statement, index));
            }

            if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte))
            {
                // Throws OverflowException when the value does not fit, such as 300 read into a
                // byte.
                return Convert.ChangeType(SQLite3.ColumnInt64(statement, index), type, CultureInfo.InvariantCulture);
            }

            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
            {
                // Decimals pass through double, so digits beyond double precision are lost.
                return Convert.ChangeType(SQLite3.ColumnDouble(statement, index), type, CultureInfo.InvariantCulture);
            }

            // Any other mapped type, such as Guid or TimeSpan, throws here; columns with the hook
            // attribute never reach this method.
            throw new NotSupportedException("Cannot read column '" + column.Name + "' of type " + type);
        }
    }
}
