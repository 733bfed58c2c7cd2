// Stands in for SQLite.Net-PCL's SQLiteConnection: stores objects in the database file at the
// given path through Microsoft.Data.Sqlite. One table per class (named after the class), one
// column per public property that can be read and written. Values are always bound as
// parameters, and every call holds one lock, since the UI and the sync thread share a connection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLite.Net.Attributes;
using SQLite.Net.Interop;

namespace SQLite.Net
{
    public class SQLiteConnection
    {
        private readonly object _lock = new object();
        private readonly SqliteConnection _connection;
        private SqliteTransaction _transaction;

        /// <summary>
        /// The platform argument is ignored here, whereas SQLite.Net-PCL makes its native calls
        /// through it; of the flags only Create is read, choosing ReadWriteCreate over ReadWrite,
        /// so FullMutex has no effect and the lock below serializes calls instead.
        /// </summary>
        public SQLiteConnection(ISQLitePlatform platform, string databasePath, SQLiteOpenFlags openFlags)
        {
            var builder = new SqliteConnectionStringBuilder();
            builder.DataSource = databasePath;
            builder.Mode = (openFlags & SQLiteOpenFlags.Create) != 0 ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite;
            _connection = new SqliteConnection(builder.ToString());
            Locked(() => { _connection.Open(); return 0; });
        }

        public int CreateTable<T>()
        {
            var type = typeof(T);
            var key = PrimaryKey(type);
            var columns = Columns(type).Select(p => {
                var column = Quote(p.Name) + " " + ColumnType(p.PropertyType);
                if (p == key) {
                    column += " PRIMARY KEY";
                    if (IsAutoIncrement(p)) {
                        column += " AUTOINCREMENT";
                    }
                }
                return column;
            });
            return Execute("CREATE TABLE IF NOT EXISTS " + Quote(type.Name) + " (" + string.Join(", ", columns) + ")");
        }

        public int DropTable<T>()
        {
            return Execute("DROP TABLE IF EXISTS " + Quote(typeof(T).Name));
        }

        public int DeleteAll<T>()
        {
            return Execute("DELETE FROM " + Quote(typeof(T).Name));
        }

        /// <summary>
        /// Reads every row into a list at once, where SQLite.Net-PCL returns a lazy TableQuery that
        /// can be filtered and ordered in SQL before any row is read.
        /// </summary>
        public IEnumerable<T> Table<T>() where T : new()
        {
            return Query<T>("SELECT * FROM " + Quote(typeof(T).Name));
        }

        public T Get<T>(object pk) where T : new()
        {
            var key = RequirePrimaryKey(typeof(T));
            return Query<T>("SELECT * FROM " + Quote(typeof(T).Name) + " WHERE " + Quote(key.Name) + " = @p0", pk).First();
        }

        public int Insert(object obj)
        {
            return Locked(() => {
                var type = obj.GetType();
                var key = PrimaryKey(type);
                var autoKey = key != null && IsAutoIncrement(key) ? key : null;
                var columns = Columns(type).Where(p => p != autoKey).ToList();
                var names = columns.Select(p => Quote(p.Name));
                var parameters = columns.Select((p, i) => "@p" + i);
                var sql = "INSERT INTO " + Quote(type.Name) + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", parameters) + ")";
                var count = Execute(sql, columns.Select(p => p.GetValue(obj)).ToArray());
                if (autoKey != null) {
                    using (var command = Command("SELECT last_insert_rowid()")) {
                        autoKey.SetValue(obj, FromColumn(command.ExecuteScalar(), autoKey.PropertyType));
                    }
                }
                return count;
            });
        }

        public int InsertAll(IEnumerable objects, bool runInTransaction = true)
        {
            return EachInTransaction(objects, runInTransaction, Insert);
        }

        public int Update(object obj)
        {
            return Locked(() => {
                var type = obj.GetType();
                var key = RequirePrimaryKey(type);
                var columns = Columns(type).Where(p => p != key).ToList();
                var assignments = columns.Select((p, i) => Quote(p.Name) + " = @p" + i);
                var sql = "UPDATE " + Quote(type.Name) + " SET " + string.Join(", ", assignments) + " WHERE " + Quote(key.Name) + " = @p" + columns.Count;
                var values = columns.Select(p => p.GetValue(obj)).Concat(new[] { key.GetValue(obj) });
                return Execute(sql, values.ToArray());
            });
        }

        public int UpdateAll(IEnumerable objects, bool runInTransaction = true)
        {
            return EachInTransaction(objects, runInTransaction, Update);
        }

        public int Delete(object obj)
        {
            var type = obj.GetType();
            var key = RequirePrimaryKey(type);
            return Execute("DELETE FROM " + Quote(type.Name) + " WHERE " + Quote(key.Name) + " = @p0", key.GetValue(obj));
        }

        private int EachInTransaction(IEnumerable objects, bool runInTransaction, Func<object, int> action)
        {
            return Locked(() => {
                if (!runInTransaction || _transaction != null) {
                    return Each(objects, action);
                }
                _transaction = _connection.BeginTransaction();
                try {
                    var count = Each(objects, action);
                    _transaction.Commit();
                    return count;
                } catch {
                    _transaction.Rollback();
                    throw;
                } finally {
                    _transaction.Dispose();
                    _transaction = null;
                }
            });
        }

        // A null list fails with a NullReferenceException, which callers catch.
        private static int Each(IEnumerable objects, Func<object, int> action)
        {
            var count = 0;
            foreach (var obj in objects) {
                count += action(obj);
            }
            return count;
        }

        private List<T> Query<T>(string sql, params object[] values) where T : new()
        {
            return Locked(() => {
                var columns = Columns(typeof(T)).ToDictionary(p => p.Name);
                var list = new List<T>();
                using (var command = Command(sql, values))
                using (var reader = command.ExecuteReader()) {
                    while (reader.Read()) {
                        var obj = new T();
                        for (int i = 0; i < reader.FieldCount; i++) {
                            PropertyInfo p;
                            if (columns.TryGetValue(reader.GetName(i), out p)) {
                                p.SetValue(obj, FromColumn(reader.GetValue(i), p.PropertyType));
                            }
                        }
                        list.Add(obj);
                    }
                }
                return list;
            });
        }

        private int Execute(string sql, params object[] values)
        {
            return Locked(() => {
                using (var command = Command(sql, values)) {
                    return command.ExecuteNonQuery();
                }
            });
        }

        private SqliteCommand Command(string sql, params object[] values)
        {
            var command = _connection.CreateCommand();
            command.CommandText = sql;
            command.Transaction = _transaction;
            for (int i = 0; i < values.Length; i++) {
                command.Parameters.AddWithValue("@p" + i, ToColumn(values[i]));
            }
            return command;
        }

        // Holds the lock for the call and turns the provider's exception into SQLite.Net's, whose
        // Message is SQLite's own text ("SQLite Error 1: 'no such table: Asset'." gives
        // "no such table: Asset").
        private TResult Locked<TResult>(Func<TResult> action)
        {
            lock (_lock) {
                try {
                    return action();
                } catch (SqliteException e) {
                    var match = Regex.Match(e.Message, @"^SQLite Error \d+: '(.*)'\.$", RegexOptions.Singleline);
                    throw new SQLiteException(match.Success ? match.Groups[1].Value : e.Message);
                }
            }
        }

        private static IEnumerable<PropertyInfo> Columns(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetGetMethod() != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0);
        }

        private static PropertyInfo PrimaryKey(Type type)
        {
            return Columns(type).FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute), true));
        }

        private static PropertyInfo RequirePrimaryKey(Type type)
        {
            var key = PrimaryKey(type);
            if (key == null) {
                throw new NotSupportedException(type.Name + " has no primary key");
            }
            return key;
        }

        private static bool IsAutoIncrement(PropertyInfo p)
        {
            return p.IsDefined(typeof(AutoIncrementAttribute), true);
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }

        /// <summary>
        /// Maps only string, int, long, bool, DateTime, enums, double and float, and throws
        /// NotSupportedException for any other type such as byte[], Guid or decimal, which
        /// SQLite.Net-PCL can store.
        /// </summary>
        private static string ColumnType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string)) {
                return "TEXT";
            }
            if (type == typeof(int) || type == typeof(long) || type == typeof(bool) || type == typeof(DateTime) || type.IsEnum) {
                return "INTEGER";
            }
            if (type == typeof(double) || type == typeof(float)) {
                return "REAL";
            }
            throw new NotSupportedException("Don't know about " + type);
        }

        // bool as 0 or 1, DateTime as ticks, enums as their number.
        private static object ToColumn(object value)
        {
            if (value == null) {
                return DBNull.Value;
            }
            if (value is bool) {
                return (bool)value ? 1L : 0L;
            }
            if (value is DateTime) {
                return ((DateTime)value).Ticks;
            }
            if (value is Enum) {
                return Convert.ToInt64(value);
            }
            return value;
        }

        private static object FromColumn(object value, Type type)
        {
            if (value is DBNull) {
                return null;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool)) {
                return Convert.ToInt64(value) != 0;
            }
            if (type == typeof(DateTime)) {
                return new DateTime(Convert.ToInt64(value));
            }
            if (type.IsEnum) {
                return Enum.ToObject(type, Convert.ToInt64(value));
            }
            return Convert.ChangeType(value, type);
        }
    }
}
