/*
 * Gives every entity a default method that strips leading and trailing whitespace from its
 * writable string properties by reflection.
 */
using LorvoVio.Utils.Extensions.StringExtension;
using LorvoVio.Utils.Extensions.TypeExtension;
using System;

namespace LorvoVio.EntityBase
{
    /// <summary>
    ///  实体标记接口
    /// </summary>
    public interface IEntity
    {
        /// <summary>
        ///  把 <see cref="IEntity"/> 类型的所有 <see cref="string"/> 类型的属性值去掉 头尾 空格
        /// </summary>
        public void TrimStringValues()
        {
            var properties = this.GetType().GetCachedProperties();
            foreach (var prop in properties)
            {
                if (prop.PropertyType != typeof(string) || !prop.CanWrite) continue;

                string? old = prop.GetValueByCachedGetter(this) as string;

                // Writes back only when trimming shortened the value: null is skipped, and "  ab "
                // becomes "ab" because 2 is less than 5.
                if (old?.Trim() is string trimmed && trimmed.Length < old?.Length)
                {
                    prop.SetValueByCachedSetter(this, trimmed);
                }
            }
        }
    }

}
