// Stand-in for FreeSql: ISelect builds one SELECT on the main table (alias a), further tables (b, c, d, e),
// raw joins and, after AsTreeCte, a WITH RECURSIVE query whose rows take the alias a.
using System.Linq.Expressions;
using System.Text;
using Microsoft.Data.Sqlite;

namespace FreeSql.Internal.CommonProvider
{
    public abstract class Select0Provider
    {
        /// <summary>The IFreeSql that made the query.</summary>
        public IFreeSql Orm { get; protected set; }
    }

    internal class Select1Provider<T1> : Select0Provider, ISelect<T1>
    {
        private static readonly string[] _joinAliases = ["a", "b", "c", "d", "e"];
        private readonly BaseDbProvider _provider;
        private readonly TableInfo _table;
        private readonly Type[] _tables = new Type[5];
        private readonly Dictionary<string, object> _parameters = new();
        private readonly List<string> _where = new();
        private readonly List<string> _orderBy = new();
        private readonly List<string> _joins = new();
        private string _cte;

        internal Select1Provider(BaseDbProvider orm)
        {
            Orm = _provider = orm;
            _table = orm.Table(typeof(T1));
            _tables[0] = typeof(T1);
        }

        private string Quote(string name) => _provider.InternalCommonUtils.QuoteSqlName(name);

        private ISelect<T1> AddWhere(LambdaExpression exp, params string[] aliases)
        {
            for (int i = 0; i < exp.Parameters.Count; i++)
                _tables[Array.IndexOf(_joinAliases, aliases[i])] ??= exp.Parameters[i].Type;
            _where.Add(new ExpressionSql(_provider, _parameters, exp, aliases).Condition(exp.Body));
            return this;
        }

        public ISelect<T1> Where(Expression<Func<T1, bool>> exp) => AddWhere(exp, "a");
        public ISelect<T1> Where(string sql)
        {
            _where.Add(sql);
            return this;
        }
        public ISelect<T1> WhereIf(bool condition, Expression<Func<T1, bool>> exp) => condition ? Where(exp) : this;
        public ISelect<T1> WhereDynamic(object dywhere)
        {
            var key = dywhere is T1 entity ? _table.Primary.Property.GetValue(entity) : dywhere;
            var name = _provider.NewParameterName();
            _parameters[name] = TableInfo.ToDbValue(key);
            return Where($"a.{Quote(_table.Primary.Name)} = {name}");
        }
        public ISelect<T1> Where<T2>(Expression<Func<T1, T2, bool>> exp) => AddWhere(exp, "a", "b");
        public ISelect<T1> Where<T2>(Expression<Func<T2, bool>> exp) => AddWhere(exp, "b");
        public ISelect<T1> Where<T2, T3>(Expression<Func<T1, T2, T3, bool>> exp) => AddWhere(exp, "a", "b", "c");
        public ISelect<T1> Where<T2, T3, T4>(Expression<Func<T1, T2, T3, T4, bool>> exp) => AddWhere(exp, "a", "b", "c", "d");
        public ISelect<T1> Where<T2, T3, T4, T5>(Expression<Func<T1, T2, T3, T4, T5, bool>> exp) => AddWhere(exp, "a", "b", "c", "d", "e");

        public ISelect<T1> OrderBy<TMember>(Expression<Func<T1, TMember>> column)
            => OrderBy(new ExpressionSql(_provider, _parameters, column, "a").Sql(column.Body));
        public ISelect<T1> OrderByDescending<TMember>(Expression<Func<T1, TMember>> column)
            => OrderBy(new ExpressionSql(_provider, _parameters, column, "a").Sql(column.Body) + " DESC");
        public ISelect<T1> OrderBy(string sql)
        {
            _orderBy.Add(sql);
            return this;
        }

        public ISelect<T1> DisableGlobalFilter(params string[] name) => this;

        public ISelect<T1> InnerJoin(string sql)
        {
            _joins.Add("INNER JOIN " + sql);
            return this;
        }
        public ISelect<T1> LeftJoin(string sql)
        {
            _joins.Add("LEFT JOIN " + sql);
            return this;
        }

        /// <summary>The query so far becomes the anchor of a recursive CTE over the parent key.</summary>
        internal void AsTreeCte(Expression<Func<T1, string>> pathSelector, bool up, string pathSeparator)
        {
            var parent = _table.ParentColumn ?? throw new InvalidOperationException($"{typeof(T1).Name} names no parent key with [Navigate] on its Parent and Childs.");
            string Cols(string alias) => string.Join(", ", _table.Columns.Select(c => (alias == null ? "" : alias + ".") + Quote(c.Name)));
            string anchorPath = "", stepPath = "", pathColumn = "";
            if (pathSelector != null)
            {
                var separator = _provider.NewParameterName();
                _parameters[separator] = pathSeparator;
                anchorPath = $", {new ExpressionSql(_provider, _parameters, pathSelector, "a").Sql(pathSelector.Body)}";
                stepPath = $", wct1.cte_path || {separator} || {new ExpressionSql(_provider, _parameters, pathSelector, "wct2").Sql(pathSelector.Body)}";
                pathColumn = ", cte_path";
            }
            var on = up
                ? $"wct2.{Quote(_table.Primary.Name)} = wct1.{Quote(parent.Name)}"
                : $"wct2.{Quote(parent.Name)} = wct1.{Quote(_table.Primary.Name)}";
            _cte = $"WITH RECURSIVE \"as_tree_cte\" (cte_level{pathColumn}, {Cols(null)}) AS ("
                + $"SELECT 0{anchorPath}, {Cols("a")} FROM {Quote(_table.DbName)} a{WhereSql()} "
                + $"UNION ALL SELECT wct1.cte_level + 1{stepPath}, {Cols("wct2")} FROM \"as_tree_cte\" wct1 INNER JOIN {Quote(_table.DbName)} wct2 ON {on}) ";
            _where.Clear();
        }

        private string WhereSql() => _where.Count == 0 ? "" : " WHERE " + string.Join(" AND ", _where.Select(w => $"({w})"));

        private string BuildSql(string fields, bool withOrder, int limit)
        {
            var sql = new StringBuilder(_cte);
            sql.Append($"SELECT {fields} FROM {(_cte == null ? Quote(_table.DbName) : "\"as_tree_cte\"")} a");
            for (int i = 1; i < _tables.Length; i++)
                if (_tables[i] != null) sql.Append($", {Quote(_provider.Table(_tables[i]).DbName)} {_joinAliases[i]}");
            foreach (var join in _joins) sql.Append(' ').Append(join);
            sql.Append(WhereSql());
            if (withOrder && _orderBy.Count > 0) sql.Append(" ORDER BY ").Append(string.Join(", ", _orderBy));
            if (limit > 0) sql.Append(" LIMIT ").Append(limit);
            return sql.ToString();
        }

        private string EntityFields() => string.Join(", ", _table.Columns.Select(c => "a." + Quote(c.Name)));

        private T1 ReadEntity(SqliteDataReader reader, ref int index)
        {
            var entity = Activator.CreateInstance<T1>();
            foreach (var c in _table.Columns) c.Property.SetValue(entity, TableInfo.Read(reader, index++, c.Property.PropertyType));
            return entity;
        }

        private List<TReturn> Query<TReturn>(string fields, int limit, Func<SqliteDataReader, TReturn> read)
            => _provider.Execute(BuildSql(fields, true, limit), _parameters, cmd =>
            {
                var list = new List<TReturn>();
                using var reader = cmd.ExecuteReader();
                while (reader.Read()) list.Add(read(reader));
                return list;
            });

        /// <summary>
        /// A projection: the parameter is the whole row, a string constant (or Convert.ToInt32 of one) is SQL
        /// for that value, any other expression is translated; an anonymous type takes one such part a member.
        /// </summary>
        private List<TReturn> Query<TReturn>(Expression<Func<T1, TReturn>> select, int limit)
        {
            var sql = new ExpressionSql(_provider, _parameters, select, "a");
            var parts = select.Body is NewExpression n ? n.Arguments.ToList() : [select.Body];
            var fields = parts.Select(p => p is ParameterExpression ? EntityFields() : ExpressionSql.RawSql(p) ?? sql.Sql(p));
            return Query(string.Join(", ", fields), limit, reader =>
            {
                int index = 0;
                var values = parts.Select(p => p is ParameterExpression ? ReadEntity(reader, ref index) : TableInfo.Read(reader, index++, p.Type)).ToArray();
                return select.Body is NewExpression ne ? (TReturn)ne.Constructor.Invoke(values) : (TReturn)values[0];
            });
        }

        public T1 First() => Query(EntityFields(), 1, reader => { int i = 0; return ReadEntity(reader, ref i); }).FirstOrDefault();
        public TReturn First<TReturn>(Expression<Func<T1, TReturn>> select) => Query(select, 1).FirstOrDefault();
        public List<T1> ToList() => Query(EntityFields(), 0, reader => { int i = 0; return ReadEntity(reader, ref i); });
        public List<TReturn> ToList<TReturn>(Expression<Func<T1, TReturn>> select) => Query(select, 0);
        public long Count() => _provider.Execute(BuildSql("COUNT(1)", false, 0), _parameters, cmd => Convert.ToInt64(cmd.ExecuteScalar()));

        /// <summary>
        /// These Async methods run the query synchronously and return a finished task, while
        /// FreeSql's run on the asynchronous database API.
        /// </summary>
        public Task<T1> FirstAsync() => Task.FromResult(First());
        public Task<TReturn> FirstAsync<TReturn>(Expression<Func<T1, TReturn>> select) => Task.FromResult(First(select));
        public Task<List<T1>> ToListAsync() => Task.FromResult(ToList());
        public Task<List<TReturn>> ToListAsync<TReturn>(Expression<Func<T1, TReturn>> select) => Task.FromResult(ToList(select));
        public Task<long> CountAsync() => Task.FromResult(Count());

        /// <summary>The query's SQL; its parameter values stay with the IFreeSql for the commands that embed it.</summary>
        public string ToSql()
        {
            // FreeSql's ToSql, without parameterized lambdas, returns the values written into the
            // text; here the text names @pN parameters, and the IFreeSql keeps their values to
            // bind them in any later command whose SQL contains those names.
            _provider.HandOut(_parameters);
            return BuildSql(EntityFields(), true, 0);
        }
    }
}
