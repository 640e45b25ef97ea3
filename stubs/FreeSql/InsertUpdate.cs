// Stand-in for FreeSql: IInsert and IUpdate, one statement a row, values always bound as parameters.
using System.Linq.Expressions;
using FreeSql.Internal.CommonProvider;

namespace FreeSql.Internal
{
    internal class InsertProvider<T1>(BaseDbProvider orm, IEnumerable<T1> source) : IInsert<T1>
    {
        private readonly TableInfo _table = orm.Table(typeof(T1));
        private long _identity;

        /// <summary>
        /// The argument is ignored; FreeSql's NoneParameter writes the values into the INSERT text
        /// instead of binding them.
        /// </summary>
        public IInsert<T1> NoneParameter(bool isNotCommandParameter = true) => this;

        /// <summary>Inserts each row; an identity key is assigned by the database and set on the entity.</summary>
        public int ExecuteAffrows()
        {
            var utils = orm.InternalCommonUtils;
            var columns = _table.Columns.Where(c => !c.IsIdentity).ToList();
            var identity = _table.Columns.FirstOrDefault(c => c.IsIdentity);
            int affrows = 0;
            // Each row gets its own INSERT and identity query, while FreeSql puts a batch of rows
            // into one multi-row INSERT.
            foreach (var item in source)
            {
                var parameters = columns.ToDictionary(c => orm.NewParameterName(), c => TableInfo.ToDbValue(c.Property.GetValue(item)));
                var sql = $"INSERT INTO {utils.QuoteSqlName(_table.DbName)} ({string.Join(", ", columns.Select(c => utils.QuoteSqlName(c.Name)))}) "
                    + $"VALUES ({string.Join(", ", parameters.Keys)}); SELECT last_insert_rowid()";
                _identity = orm.Execute(sql, parameters, cmd => Convert.ToInt64(cmd.ExecuteScalar()));
                identity?.Property.SetValue(item, Convert.ChangeType(_identity, identity.Property.PropertyType));
                affrows++;
            }
            return affrows;
        }

        /// <summary>Inserts the rows and returns the identity of the last one.</summary>
        public long ExecuteIdentity()
        {
            ExecuteAffrows();
            return _identity;
        }
    }

    internal class UpdateProvider<T1>(BaseDbProvider orm, object dywhere) : IUpdate<T1>
    {
        private readonly TableInfo _table = orm.Table(typeof(T1));
        private readonly List<T1> _source = new();
        private List<string> _columns;

        public IUpdate<T1> SetSource(T1 source)
        {
            _source.Add(source);
            return this;
        }

        public IUpdate<T1> SetSource(IEnumerable<T1> source)
        {
            _source.AddRange(source);
            return this;
        }

        /// <summary>Only these columns are updated: a => a.X, or a => new { a.X, a.Y }.</summary>
        public IUpdate<T1> UpdateColumns(Expression<Func<T1, object>> columns)
        {
            var body = columns.Body is UnaryExpression u ? u.Operand : columns.Body;
            var members = body is NewExpression n ? n.Arguments : [body];
            _columns = members.Select(m => ((MemberExpression)(m is UnaryExpression mu ? mu.Operand : m)).Member.Name).ToList();
            return this;
        }

        public IUpdate<T1> NoneParameter(bool isNotCommandParameter = true) => this;

        /// <summary>One UPDATE a source row, by its key (and the key given to Update, if any); returns the rows changed.</summary>
        public int ExecuteAffrows()
        {
            var utils = orm.InternalCommonUtils;
            var key = _table.Primary;
            var columns = _table.Columns.Where(c => c != key && !c.IsIdentity && c.CanUpdate && (_columns == null || _columns.Contains(c.Name))).ToList();
            int affrows = 0;
            // Each source row gets its own UPDATE, while FreeSql updates a batch of sources in one
            // statement with CASE on the key.
            foreach (var item in _source)
            {
                var parameters = columns.ToDictionary(c => orm.NewParameterName(), c => TableInfo.ToDbValue(c.Property.GetValue(item)));
                var sets = string.Join(", ", columns.Zip(parameters.Keys, (c, p) => $"{utils.QuoteSqlName(c.Name)} = {p}"));
                var sql = $"UPDATE {utils.QuoteSqlName(_table.DbName)} SET {sets} WHERE {utils.QuoteSqlName(key.Name)} = {Parameter(parameters, key.Property.GetValue(item))}";
                if (dywhere != null)
                    sql += $" AND {utils.QuoteSqlName(key.Name)} = {Parameter(parameters, dywhere is T1 entity ? key.Property.GetValue(entity) : dywhere)}";
                affrows += orm.Execute(sql, parameters, cmd => cmd.ExecuteNonQuery());
            }
            return affrows;
        }

        public Task<int> ExecuteAffrowsAsync() => Task.FromResult(ExecuteAffrows());

        private string Parameter(Dictionary<string, object> parameters, object value)
        {
            var name = orm.NewParameterName();
            parameters[name] = TableInfo.ToDbValue(value);
            return name;
        }
    }
}
