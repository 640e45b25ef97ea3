/*
 * Reflection helpers that cache, in process-wide concurrent dictionaries, each type's public
 * instance properties and, per PropertyInfo, a delegate for reading or writing its value.
 */
using System.Collections.Concurrent;
using System.Reflection;

namespace LorvoVio.Utils.Extensions.TypeExtension
{
    /// <summary>
    /// 类型反射扩展方法，属性列表与读写委托按类型和属性缓存
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Keyed by Type; GetOrAdd may run the factory more than once under contention, but it
        /// keeps only one stored array.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> _properties = new();
        /// <summary>
        /// The cached delegates are bound to that PropertyInfo's own GetValue and SetValue.
        /// </summary>
        private static readonly ConcurrentDictionary<PropertyInfo, Func<object, object?>> _getters = new();
        private static readonly ConcurrentDictionary<PropertyInfo, Action<object, object?>> _setters = new();

        /// <summary>
        /// 获取类型的公共实例属性（缓存）
        /// </summary>
        public static PropertyInfo[] GetCachedProperties(this Type type)
            => _properties.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance));

        /// <summary>
        /// 通过缓存的读取委托获取属性值
        /// </summary>
        public static object? GetValueByCachedGetter(this PropertyInfo property, object obj)
            => _getters.GetOrAdd(property, p => p.GetValue)(obj);

        /// <summary>
        /// 通过缓存的写入委托设置属性值
        /// </summary>
        public static void SetValueByCachedSetter(this PropertyInfo property, object obj, object? value)
            => _setters.GetOrAdd(property, p => p.SetValue)(obj, value);
    }
}
