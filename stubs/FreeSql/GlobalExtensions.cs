// Stand-in for FreeSql: the extension methods that callers find without a using (AsTreeCte, ToTreeList)
// and through `using System.Linq.Expressions;` (And, Or).
using System.Collections;
using System.Linq.Expressions;
using FreeSql;
using FreeSql.Internal;
using FreeSql.Internal.CommonProvider;

namespace System.Linq.Expressions
{
    public static class LambdaExpressionExtensions
    {
        public static Expression<Func<T1, bool>> And<T1>(this Expression<Func<T1, bool>> exp1, Expression<Func<T1, bool>> exp2) => Join(exp1, exp2, Expression.AndAlso);
        public static Expression<Func<T1, T2, bool>> And<T1, T2>(this Expression<Func<T1, T2, bool>> exp1, Expression<Func<T1, T2, bool>> exp2) => Join(exp1, exp2, Expression.AndAlso);
        public static Expression<Func<T1, T2, T3, bool>> And<T1, T2, T3>(this Expression<Func<T1, T2, T3, bool>> exp1, Expression<Func<T1, T2, T3, bool>> exp2) => Join(exp1, exp2, Expression.AndAlso);
        public static Expression<Func<T1, T2, T3, T4, bool>> And<T1, T2, T3, T4>(this Expression<Func<T1, T2, T3, T4, bool>> exp1, Expression<Func<T1, T2, T3, T4, bool>> exp2) => Join(exp1, exp2, Expression.AndAlso);
        public static Expression<Func<T1, T2, T3, T4, T5, bool>> And<T1, T2, T3, T4, T5>(this Expression<Func<T1, T2, T3, T4, T5, bool>> exp1, Expression<Func<T1, T2, T3, T4, T5, bool>> exp2) => Join(exp1, exp2, Expression.AndAlso);

        public static Expression<Func<T1, bool>> Or<T1>(this Expression<Func<T1, bool>> exp1, Expression<Func<T1, bool>> exp2) => Join(exp1, exp2, Expression.OrElse);
        public static Expression<Func<T1, T2, bool>> Or<T1, T2>(this Expression<Func<T1, T2, bool>> exp1, Expression<Func<T1, T2, bool>> exp2) => Join(exp1, exp2, Expression.OrElse);
        public static Expression<Func<T1, T2, T3, bool>> Or<T1, T2, T3>(this Expression<Func<T1, T2, T3, bool>> exp1, Expression<Func<T1, T2, T3, bool>> exp2) => Join(exp1, exp2, Expression.OrElse);
        public static Expression<Func<T1, T2, T3, T4, bool>> Or<T1, T2, T3, T4>(this Expression<Func<T1, T2, T3, T4, bool>> exp1, Expression<Func<T1, T2, T3, T4, bool>> exp2) => Join(exp1, exp2, Expression.OrElse);
        public static Expression<Func<T1, T2, T3, T4, T5, bool>> Or<T1, T2, T3, T4, T5>(this Expression<Func<T1, T2, T3, T4, T5, bool>> exp1, Expression<Func<T1, T2, T3, T4, T5, bool>> exp2) => Join(exp1, exp2, Expression.OrElse);

        /// <summary>Joins two lambdas into one over the first one's parameters.</summary>
        private static Expression<TDelegate> Join<TDelegate>(Expression<TDelegate> exp1, Expression<TDelegate> exp2, Func<Expression, Expression, BinaryExpression> join)
        {
            var body2 = new ParameterReplacer(exp2.Parameters, exp1.Parameters).Visit(exp2.Body);
            return Expression.Lambda<TDelegate>(join(exp1.Body, body2), exp1.Parameters);
        }

        private class ParameterReplacer(IList<ParameterExpression> from, IList<ParameterExpression> to) : ExpressionVisitor
        {
            protected override Expression VisitParameter(ParameterExpression node)
            {
                int i = from.IndexOf(node);
                return i < 0 ? node : to[i];
            }
        }
    }
}

public static class FreeSqlGlobalExtensions
{
    /// <summary>
    /// The query so far becomes the anchor of a WITH RECURSIVE: its rows, then the rows whose parent key is
    /// the key of a row found (with up, the parents instead). Each row has cte_level (0 at the anchor) and,
    /// with a path selector, cte_path. Conditions and ordering added afterwards apply to the CTE's rows.
    /// </summary>
    public static ISelect<T1> AsTreeCte<T1>(this ISelect<T1> that, Expression<Func<T1, string>> pathSelector = null, bool up = false, string pathSeparator = " -> ") where T1 : class
    {
        ((Select1Provider<T1>)that).AsTreeCte(pathSelector, up, pathSeparator);
        return that;
    }

    /// <summary>Runs the query and nests the rows: each into its parent's Childs; rows whose parent is absent are the roots.</summary>
    public static List<T1> ToTreeList<T1>(this ISelect<T1> that) where T1 : class
    {
        var list = that.ToList();
        var table = TableInfo.Get(typeof(T1));
        if (table.ChildsProperty == null) throw new InvalidOperationException($"{typeof(T1).Name} has no Childs property with [Navigate].");
        var byKey = new Dictionary<object, T1>();
        foreach (var item in list) byKey.TryAdd(table.Primary.Property.GetValue(item), item);
        var roots = new List<T1>();
        foreach (var item in list)
        {
            var parentKey = table.ParentColumn.Property.GetValue(item);
            if (parentKey == null || !byKey.TryGetValue(parentKey, out var parent) || parent == item)
            {
                roots.Add(item);
                continue;
            }
            if (table.ChildsProperty.GetValue(parent) is not IList childs)
                table.ChildsProperty.SetValue(parent, childs = new List<T1>());
            childs.Add(item);
            table.ParentProperty?.SetValue(item, parent);
        }
        return roots;
    }

    public static Task<List<T1>> ToTreeListAsync<T1>(this ISelect<T1> that) where T1 : class => Task.FromResult(that.ToTreeList());
}
