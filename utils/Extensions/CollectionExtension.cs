/*
 * In-place reordering helpers for IList: sorting by a comparison and swapping an element with a
 * neighbour.
 */
namespace LorvoVio.Utils.Extensions.CollectionExtension
{
    /// <summary>
    /// 集合扩展方法
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// 按比较方法对 IList 就地排序
        /// </summary>
        public static void Sort<T>(this IList<T> list, Comparison<T> comparison)
        {
            if (list is List<T> l)
            {
                l.Sort(comparison);
                return;
            }
            // Other IList types are sorted in a copy and written back by index, so the caller's
            // list object ends up reordered.
            var sorted = list.ToList();
            sorted.Sort(comparison);
            for (int i = 0; i < sorted.Count; i++) list[i] = sorted[i];
        }

        /// <summary>
        /// 把指定位置的元素向上或者向下移动一位，已在首位（或末位）时不移动
        /// </summary>
        public static void MoveItem<T>(this IList<T> list, int index, MovingDirection direction)
        {
            int target = direction == MovingDirection.Up ? index - 1 : index + 1;
            // Moves past either end are ignored: index 0 moved Up gives target -1, and nothing
            // changes.
            if (index < 0 || index >= list.Count || target < 0 || target >= list.Count) return;
            (list[index], list[target]) = (list[target], list[index]);
        }
    }
}
