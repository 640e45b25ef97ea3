// Stand-in for FreeSql: the IFreeSql over one SQLite connection, its table creation and its parameters.
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace FreeSql.Internal.CommonProvider
{
    public class BaseDbProvider : IFreeSql
    {
        private readonly SqliteConnection _connection;
        private readonly object _lock = new();
        private readonly bool _autoSyncStructure;
        private readonly HashSet<Type> _synced = new();
        private long _parameterIndex;
        // Values of the parameters that ToSql() handed out, bound wherever a command's text names them.
        private readonly ConcurrentDictionary<string, object> _handedOutParameters = new();

        internal BaseDbProvider(string connectionString, bool autoSyncStructure)
        {
            _connection = new SqliteConnection(connectionString);
            _connection.Open();
            _autoSyncStructure = autoSyncStructure;
        }

        public CommonUtils InternalCommonUtils { get; } = new();
        public ICodeFirst CodeFirst { get; } = new CodeFirstProvider();

        public ISelect<T1> Select<T1>() where T1 : class => new Select1Provider<T1>(this);
        public IInsert<T1> Insert<T1>() where T1 : class => new InsertProvider<T1>(this, Array.Empty<T1>());
        public IInsert<T1> Insert<T1>(T1 source) where T1 : class => new InsertProvider<T1>(this, [source]);
        public IInsert<T1> Insert<T1>(T1[] source) where T1 : class => new InsertProvider<T1>(this, source);
        public IInsert<T1> Insert<T1>(List<T1> source) where T1 : class => new InsertProvider<T1>(this, source);
        public IInsert<T1> Insert<T1>(IEnumerable<T1> source) where T1 : class => new InsertProvider<T1>(this, source);
        public IUpdate<T1> Update<T1>() where T1 : class => new UpdateProvider<T1>(this, null);
        public IUpdate<T1> Update<T1>(object dywhere) where T1 : class => new UpdateProvider<T1>(this, dywhere);

        public void Dispose() => _connection.Dispose();

        /// <summary>A parameter name that no other command of this IFreeSql uses.</summary>
        internal string NewParameterName() => "@p" + Interlocked.Increment(ref _parameterIndex);

        internal void HandOut(IDictionary<string, object> parameters)
        {
            foreach (var p in parameters) _handedOutParameters[p.Key] = p.Value;
        }

        /// <summary>The mapping of an entity type; with auto sync, its table is created on first use.</summary>
        internal TableInfo Table(Type type)
        {
            var table = TableInfo.Get(type);
            lock (_lock)
            {
                // Auto sync only runs CREATE TABLE IF NOT EXISTS, once per type, so a table that
                // already exists with other columns is left unchanged, while FreeSql's structure
                // sync adds missing columns.
                if (!_autoSyncStructure || !_synced.Add(type)) return table;
                var cols = table.Columns.Select(c => $"{InternalCommonUtils.QuoteSqlName(c.Name)} {TableInfo.DbType(c.Property.PropertyType)}"
                    + (c != table.Primary ? "" : c.IsIdentity ? " PRIMARY KEY AUTOINCREMENT" : " PRIMARY KEY"));
                using var cmd = _connection.CreateCommand();
                cmd.CommandText = $"CREATE TABLE IF NOT EXISTS {InternalCommonUtils.QuoteSqlName(table.DbName)} ({string.Join(", ", cols)})";
                cmd.ExecuteNonQuery();
            }
            return table;
        }

        internal T Execute<T>(string sql, IDictionary<string, object> parameters, Func<SqliteCommand, T> run)
        {
            lock (_lock)
            {
                using var cmd = _connection.CreateCommand();
                cmd.CommandText = sql;
                foreach (var p in parameters) cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                foreach (Match m in Regex.Matches(sql, @"@p\d+"))
                {
                    if (!cmd.Parameters.Contains(m.Value) && _handedOutParameters.TryGetValue(m.Value, out var value))
                        cmd.Parameters.AddWithValue(m.Value, value ?? DBNull.Value);
                }
                return run(cmd);
            }
        }

        /// <summary>
        /// These two flags are stored but never read when tables are created here; in FreeSql they
        /// turn the names of synced tables and columns into lower or upper case.
        /// </summary>
        private class CodeFirstProvider : ICodeFirst
        {
            public bool IsSyncStructureToLower { get; set; }
            public bool IsSyncStructureToUpper { get; set; }
        }
    }

    /// <summary>Names and parameters in SQLite's syntax.</summary>
    public class CommonUtils
    {
        public string QuoteSqlName(string name)
            => name.StartsWith('"') && name.EndsWith('"') ? name : $"\"{name.Replace(".", "\".\"")}\"";

        public string TrimQuoteSqlName(string name)
            => string.Join(".", name.Split('.').Select(n => n.Trim().Trim('"')));

        public string QuoteParamterName(string name) => "@" + name;
    }
}
