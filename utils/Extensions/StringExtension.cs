using System.Diagnostics.CodeAnalysis;

namespace LorvoVio.Utils.Extensions.StringExtension
{
    /// <summary>
    /// 字符串扩展方法
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// 字符串为 null 或空字符串时返回 true
        /// </summary>
        public static bool IsNullOrEmpty([NotNullWhen(false)] this string? value) => string.IsNullOrEmpty(value);

        /// <summary>
        /// 字符串既不为 null 也不为空字符串时返回 true
        /// </summary>
        public static bool NotNullNorEmpty([NotNullWhen(true)] this string? value) => !string.IsNullOrEmpty(value);

        /// <summary>
        /// 字符串以 value 开头时，去掉开头的一个 value（只去掉一次）
        /// </summary>
        public static string TrimStartOnce(this string str, string value, StringComparison comparisonType)
        {
            if (str.IsNullOrEmpty() || value.IsNullOrEmpty() || !str.StartsWith(value, comparisonType)) return str;
            return str[value.Length..];
        }
    }
}
