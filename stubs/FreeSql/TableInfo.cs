// Stand-in for FreeSql: maps an entity class to its SQLite table and converts column values.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using FreeSql.DataAnnotations;
using Microsoft.Data.Sqlite;

namespace FreeSql.Internal
{
    /// <summary>The table of an entity class: named after the class, a column per plain read-write property.</summary>
    internal class TableInfo
    {
        private static readonly ConcurrentDictionary<Type, TableInfo> _cache = new();

        public Type Type { get; private set; }
        public string DbName { get; private set; }
        public List<ColumnInfo> Columns { get; } = new();
        public ColumnInfo Primary { get; private set; }
        /// <summary>Tree entities: the parent key column, the Parent and the Childs properties.</summary>
        public ColumnInfo ParentColumn { get; private set; }
        public PropertyInfo ParentProperty { get; private set; }
        public PropertyInfo ChildsProperty { get; private set; }

        public static TableInfo Get(Type type) => _cache.GetOrAdd(type, t => new TableInfo(t));

        private TableInfo(Type type)
        {
            Type = type;
            // The table name is always the class name in this stub. FreeSql itself uses the name
            // given by a [Table] attribute when there is one.
            DbName = type.Name;
            string parentKey = null;
            var props = new Dictionary<string, PropertyInfo>();
            foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // A property hidden with 'new' shows up twice: the most derived one wins.
                if (props.TryGetValue(p.Name, out var seen) && !p.DeclaringType.IsSubclassOf(seen.DeclaringType)) continue;
                props[p.Name] = p;
            }
            foreach (var p in props.Values)
            {
                var attr = (ColumnAttribute)Attribute.GetCustomAttribute(p, typeof(ColumnAttribute), true);
                if (p.GetIndexParameters().Length == 0 && p.CanRead && p.GetSetMethod() != null && IsPlainType(p.PropertyType) && attr?.IsIgnore != true)
                    Columns.Add(new ColumnInfo(p, attr));

                var nav = (NavigateAttribute)Attribute.GetCustomAttribute(p, typeof(NavigateAttribute), true);
                if (nav == null) continue;
                if (p.PropertyType == type) ParentProperty = p;
                else if (typeof(List<>).MakeGenericType(type).IsAssignableFrom(p.PropertyType)) ChildsProperty = p;
                parentKey = nav.Bind;
            }
            Primary = Columns.FirstOrDefault(c => c.Attribute?.IsPrimary == true) ?? Columns.FirstOrDefault(c => c.Name == "Id");
            if (parentKey != null) ParentColumn = Column(parentKey);
        }

        public ColumnInfo Column(string propertyName)
            => Columns.FirstOrDefault(c => c.Name == propertyName)
               ?? throw new ArgumentException($"{Type.Name}.{propertyName} is not a column.");

        public static bool IsPlainType(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid);
        }

        /// <summary>SQLite column type for a property type.</summary>
        public static string DbType(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(float) || t == typeof(double)) return "REAL";
            if (t == typeof(decimal)) return "NUMERIC";
            if (t.IsPrimitive || t.IsEnum) return "INTEGER";
            return "TEXT";
        }

        /// <summary>A .NET value as it is bound to a SQLite parameter.</summary>
        public static object ToDbValue(object value) => value switch
        {
            null => DBNull.Value,
            Enum e => Convert.ToInt64(e, CultureInfo.InvariantCulture),
            Guid g => g.ToString(),
            _ => value,
        };

        /// <summary>Reads column i of the current row as a value of type t.</summary>
        public static object Read(SqliteDataReader reader, int i, Type t)
        {
            if (reader.IsDBNull(i)) return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
            var u = Nullable.GetUnderlyingType(t) ?? t;
            if (u.IsEnum) return Enum.ToObject(u, reader.GetInt64(i));
            if (u == typeof(DateTime)) return reader.GetDateTime(i);
            if (u == typeof(Guid)) return Guid.Parse(reader.GetString(i));
            if (u == typeof(bool)) return reader.GetBoolean(i);
            if (u == typeof(string)) return Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
            if (u == typeof(object)) return reader.GetValue(i);
            return Convert.ChangeType(reader.GetValue(i), u, CultureInfo.InvariantCulture);
        }
    }

    internal class ColumnInfo
    {
        public ColumnInfo(PropertyInfo property, ColumnAttribute attribute)
        {
            Property = property;
            Attribute = attribute;
        }

        public PropertyInfo Property { get; }
        public ColumnAttribute Attribute { get; }
        /// <summary>
        /// This is always the property name here. FreeSql maps the column to the name set on
        /// ColumnAttribute when one is given.
        /// </summary>
        public string Name => Property.Name;
        public bool IsIdentity => Attribute?.IsIdentity == true;
        public bool CanUpdate => Attribute?.CanUpdate != false;
    }
}
