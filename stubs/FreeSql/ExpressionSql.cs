// Stand-in for FreeSql: turns the lambda expressions that callers pass into SQLite SQL. Properties of the
// lambda's parameters are columns; everything that does not depend on them is evaluated and bound as a parameter.
using System.Linq.Expressions;
using System.Reflection;
using FreeSql.Internal.CommonProvider;

namespace FreeSql.Internal
{
    internal class ExpressionSql
    {
        private readonly BaseDbProvider _orm;
        private readonly IDictionary<string, object> _parameters;
        private readonly Dictionary<ParameterExpression, (string Alias, TableInfo Table)> _aliases = new();

        /// <summary>aliases: the table alias of each of the lambda's parameters, in order.</summary>
        public ExpressionSql(BaseDbProvider orm, IDictionary<string, object> parameters, LambdaExpression lambda, params string[] aliases)
        {
            _orm = orm;
            _parameters = parameters;
            for (int i = 0; i < lambda.Parameters.Count; i++)
                _aliases[lambda.Parameters[i]] = (aliases[i], orm.Table(lambda.Parameters[i].Type));
        }

        /// <summary>A boolean expression as a condition: a bare bool column becomes "column = 1".</summary>
        public string Condition(Expression e)
        {
            var s = Strip(e);
            if (s.Type == typeof(bool) && s is MemberExpression or ConstantExpression)
                return $"{Sql(e)} = 1";
            return Sql(e);
        }

        public string Sql(Expression e)
        {
            // Any value that depends on none of the lambda's parameters is evaluated and bound as
            // a @pN parameter, while FreeSql by default writes such values into the SQL text.
            if (!UsesParameter(e)) return Parameter(Evaluate(e));
            switch (e)
            {
                case UnaryExpression u when u.NodeType is ExpressionType.Convert or ExpressionType.ConvertChecked or ExpressionType.TypeAs or ExpressionType.Quote:
                    return Sql(u.Operand);
                case UnaryExpression u when u.NodeType == ExpressionType.Not:
                    return $"NOT ({Condition(u.Operand)})";
                case BinaryExpression b:
                    return Binary(b.NodeType, b.Left, b.Right, b.Type == typeof(string));
                case MemberExpression m when Strip(m.Expression) is ParameterExpression p && _aliases.TryGetValue(p, out var t):
                    return $"{t.Alias}.{_orm.InternalCommonUtils.QuoteSqlName(t.Table.Column(m.Member.Name).Name)}";
                case MethodCallExpression c when c.Method.Name == nameof(Equals) && c.Object != null && c.Arguments.Count == 1:
                    return Binary(ExpressionType.Equal, c.Object, c.Arguments[0], false);
                case MethodCallExpression c when c.Method.Name == nameof(string.ToLower) && c.Arguments.Count == 0:
                    return $"lower({Sql(c.Object)})";
                case MethodCallExpression c when c.Method.Name == nameof(string.ToUpper) && c.Arguments.Count == 0:
                    return $"upper({Sql(c.Object)})";
            }
            // Only the cases above are translated; other calls, such as string Contains or
            // StartsWith, throw here, while FreeSql translates them into SQL.
            throw new InvalidOperationException($"The FreeSql stand-in cannot translate {e} into SQL.");
        }

        /// <summary>A string constant, or Convert.ToInt32 of one, holds SQL text; null when e is neither.</summary>
        public static string RawSql(Expression e)
        {
            e = Strip(e);
            if (e is MethodCallExpression c && c.Method.DeclaringType == typeof(Convert) && c.Arguments.Count == 1) e = Strip(c.Arguments[0]);
            return e is ConstantExpression { Value: string sql } ? sql : null;
        }

        private string Binary(ExpressionType type, Expression left, Expression right, bool isString)
        {
            if (type is ExpressionType.Equal or ExpressionType.NotEqual)
            {
                var isNot = type == ExpressionType.NotEqual ? " NOT" : "";
                if (!UsesParameter(right) && Evaluate(right) == null) return $"{Sql(left)} IS{isNot} NULL";
                if (!UsesParameter(left) && Evaluate(left) == null) return $"{Sql(right)} IS{isNot} NULL";
            }
            var op = type switch
            {
                ExpressionType.AndAlso => "AND",
                ExpressionType.OrElse => "OR",
                ExpressionType.Equal => "=",
                ExpressionType.NotEqual => "<>",
                ExpressionType.LessThan => "<",
                ExpressionType.LessThanOrEqual => "<=",
                ExpressionType.GreaterThan => ">",
                ExpressionType.GreaterThanOrEqual => ">=",
                ExpressionType.Add when isString => "||",
                ExpressionType.Add => "+",
                ExpressionType.Subtract => "-",
                ExpressionType.Multiply => "*",
                ExpressionType.Divide => "/",
                ExpressionType.Modulo => "%",
                _ => throw new InvalidOperationException($"The FreeSql stand-in cannot translate the operator {type} into SQL."),
            };
            return op is "AND" or "OR"
                ? $"({Condition(left)} {op} {Condition(right)})"
                : $"({Sql(left)} {op} {Sql(right)})";
        }

        private string Parameter(object value)
        {
            var name = _orm.NewParameterName();
            _parameters[name] = TableInfo.ToDbValue(value);
            return name;
        }

        private static Expression Strip(Expression e)
        {
            while (e is UnaryExpression u && u.NodeType is ExpressionType.Convert or ExpressionType.ConvertChecked or ExpressionType.TypeAs)
                e = u.Operand;
            return e;
        }

        private static object Evaluate(Expression e) => e switch
        {
            ConstantExpression c => c.Value,
            MemberExpression { Member: FieldInfo f } m => f.GetValue(m.Expression == null ? null : Evaluate(m.Expression)),
            _ => Expression.Lambda<Func<object>>(Expression.Convert(e, typeof(object))).Compile(true)(),
        };

        private bool UsesParameter(Expression e)
        {
            var finder = new ParameterFinder(_aliases);
            finder.Visit(e);
            return finder.Found;
        }

        private class ParameterFinder(Dictionary<ParameterExpression, (string, TableInfo)> aliases) : ExpressionVisitor
        {
            public bool Found { get; private set; }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found |= aliases.ContainsKey(node);
                return node;
            }
        }
    }
}
