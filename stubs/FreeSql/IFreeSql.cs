// Stand-in for the FreeSql ORM (no registry here serves FreeSql): the members that LorvoVio.EntityBase
// calls, plus what a caller needs to connect and to add rows, doing real SQL over SQLite.
using System.Linq.Expressions;
using FreeSql;

/// <summary>The ORM: queries, inserts and updates over one database.</summary>
public interface IFreeSql : IDisposable
{
    ISelect<T1> Select<T1>() where T1 : class;
    IInsert<T1> Insert<T1>() where T1 : class;
    IInsert<T1> Insert<T1>(T1 source) where T1 : class;
    IInsert<T1> Insert<T1>(T1[] source) where T1 : class;
    IInsert<T1> Insert<T1>(List<T1> source) where T1 : class;
    IInsert<T1> Insert<T1>(IEnumerable<T1> source) where T1 : class;
    IUpdate<T1> Update<T1>() where T1 : class;
    /// <summary>dywhere: a primary key value or an entity whose key the updated rows must have.</summary>
    IUpdate<T1> Update<T1>(object dywhere) where T1 : class;
    ICodeFirst CodeFirst { get; }
}

namespace FreeSql
{
    /// <summary>The stand-in runs on SQLite only.</summary>
    public enum DataType { Sqlite }

    public interface ICodeFirst
    {
        bool IsSyncStructureToLower { get; set; }
        bool IsSyncStructureToUpper { get; set; }
    }

    public interface ISelect<T1>
    {
        ISelect<T1> Where(Expression<Func<T1, bool>> exp);
        /// <summary>SQL text, taken as it is.</summary>
        ISelect<T1> Where(string sql);
        ISelect<T1> WhereIf(bool condition, Expression<Func<T1, bool>> exp);
        /// <summary>The primary key equals dywhere (a key value, or an entity whose key is taken).</summary>
        ISelect<T1> WhereDynamic(object dywhere);
        ISelect<T1> Where<T2>(Expression<Func<T1, T2, bool>> exp);
        ISelect<T1> Where<T2>(Expression<Func<T2, bool>> exp);
        ISelect<T1> Where<T2, T3>(Expression<Func<T1, T2, T3, bool>> exp);
        ISelect<T1> Where<T2, T3, T4>(Expression<Func<T1, T2, T3, T4, bool>> exp);
        ISelect<T1> Where<T2, T3, T4, T5>(Expression<Func<T1, T2, T3, T4, T5, bool>> exp);
        ISelect<T1> OrderBy<TMember>(Expression<Func<T1, TMember>> column);
        ISelect<T1> OrderByDescending<TMember>(Expression<Func<T1, TMember>> column);
        /// <summary>SQL text, taken as it is.</summary>
        ISelect<T1> OrderBy(string sql);
        /// <summary>The stand-in has no global filters: nothing to switch off.</summary>
        ISelect<T1> DisableGlobalFilter(params string[] name);
        /// <summary>SQL text holding the table and its ON condition.</summary>
        ISelect<T1> InnerJoin(string sql);
        /// <summary>SQL text holding the table and its ON condition.</summary>
        ISelect<T1> LeftJoin(string sql);
        T1 First();
        TReturn First<TReturn>(Expression<Func<T1, TReturn>> select);
        List<T1> ToList();
        List<TReturn> ToList<TReturn>(Expression<Func<T1, TReturn>> select);
        long Count();
        Task<T1> FirstAsync();
        Task<TReturn> FirstAsync<TReturn>(Expression<Func<T1, TReturn>> select);
        Task<List<T1>> ToListAsync();
        Task<List<TReturn>> ToListAsync<TReturn>(Expression<Func<T1, TReturn>> select);
        Task<long> CountAsync();
        string ToSql();
    }

    public interface IInsert<T1>
    {
        /// <summary>The stand-in always binds values as parameters and only records the wish.</summary>
        IInsert<T1> NoneParameter(bool isNotCommandParameter = true);
        int ExecuteAffrows();
        long ExecuteIdentity();
    }

    public interface IUpdate<T1>
    {
        IUpdate<T1> SetSource(T1 source);
        IUpdate<T1> SetSource(IEnumerable<T1> source);
        IUpdate<T1> UpdateColumns(Expression<Func<T1, object>> columns);
        /// <summary>The stand-in always binds values as parameters and only records the wish.</summary>
        IUpdate<T1> NoneParameter(bool isNotCommandParameter = true);
        int ExecuteAffrows();
        Task<int> ExecuteAffrowsAsync();
    }

    public class FreeSqlBuilder
    {
        private string _connectionString;
        private bool _autoSync;

        public FreeSqlBuilder UseConnectionString(DataType dataType, string connectionString)
        {
            _connectionString = connectionString;
            return this;
        }

        /// <summary>With auto sync, an entity's table is created when the type is first used.</summary>
        public FreeSqlBuilder UseAutoSyncStructure(bool value)
        {
            _autoSync = value;
            return this;
        }

        public IFreeSql Build() => new Internal.CommonProvider.BaseDbProvider(_connectionString, _autoSync);
    }
}

namespace FreeSql.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public bool IsPrimary { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsNullable { get; set; }
        public bool IsIgnore { get; set; }
        public bool CanUpdate { get; set; } = true;
        public short Position { get; set; }
        public int StringLength { get; set; }
    }

    /// <summary>Names the parent key of a tree entity on its Parent and Childs properties.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NavigateAttribute : Attribute
    {
        public NavigateAttribute(string bind) => Bind = bind;
        public string Bind { get; }
    }
}

namespace FreeSql.Internal
{
    /// <summary>Global filters: the stand-in has none.</summary>
    public class GlobalFilter { }
}
