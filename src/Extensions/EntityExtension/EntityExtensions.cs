/*
 * Extension methods that order, renumber, search, walk and prune lists and trees of entities. The
 * sorts order by ascending DisplayOrder and break ties by Id, and when the entity type implements
 * IEntityWithDisplayLocation they also mark each item as first (-1), middle (0), last (1) or only
 * (2). The move method builds on the flat sort, finds one entity by Id, hands its position to
 * MoveItem and then rewrites every DisplayOrder from the final positions. Tree search, Iterate and
 * the removal method all walk Childs depth-first with a node before its children, and removal then
 * detaches nodes through their Parent links. Each operation comes as a TKey struct form, a long
 * shortcut that fixes TKey, and a string-key form whose idCaseSensitive flag sets how Ids compare.
 */
using System;
using System.Collections.Generic;
using LorvoVio.Utils;
using LorvoVio.Utils.Extensions.CollectionExtension;

namespace LorvoVio.EntityBase.Extensions.EntityExtension
{
    /// <summary>
    /// 实体操作扩展类。
    /// </summary>
    public static class EntityExtensions
    {
        #region ISortableEntityWithIdKey<TKey>
        /// <summary>
        /// 按显示次序对实体列表排序。
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static IList<TEntity> SortEntityList<TEntity, TKey>(this IList<TEntity> list)
            where TEntity : IEntity, ISortableEntityWithIdKey<TKey>
        {
            // Decided once from the type parameter rather than per item, so the casts to
            // IEntityWithDisplayLocation below are only reached when TEntity itself implements it
            // and therefore never yield null.
            bool withDisplayLocation = typeof(IEntityWithDisplayLocation).IsAssignableFrom(typeof(TEntity));
            // Null, empty and single-item lists are not sorted; null and empty lists come back as
            // given, with nothing written.
            if (list == null || list.Count < 2)
            {
                // A lone item is both first and last, so it gets the separate marker 2 instead of
                // -1 or 1.
                if (withDisplayLocation && list != null && list.Count == 1)
                    (list[0] as IEntityWithDisplayLocation).DisplayLocation = 2;
                return list;
            }
            // Ascending DisplayOrder, with equal orders broken by the default comparer of TKey on
            // Id; e.g. (order 20, Id 5), (10, 7), (20, 3) comes out as (10, 7), (20, 3), (20, 5),
            // so the result does not depend on the incoming order when Ids are distinct.
            list.Sort((x, y) =>
            {
                if (x.DisplayOrder == y.DisplayOrder)
                    return Comparer<TKey>.Default.Compare(x.Id, y.Id);
                return x.DisplayOrder.CompareTo(y.DisplayOrder);
            });
            // The first item gets -1, the last gets 1 and every item between them 0. With two items
            // that is one each.
            if (withDisplayLocation)
            {
                // The loop starts at index 1 and stops before Count - 1, so only the middle items
                // are written here and the two ends are left to the assignments after it.
                for (int i = 1; i < list.Count - 1; i++) (list[i] as IEntityWithDisplayLocation).DisplayLocation = 0;
                (list[0] as IEntityWithDisplayLocation).DisplayLocation = -1;
                (list[list.Count - 1] as IEntityWithDisplayLocation).DisplayLocation = 1;
            }
            return list;
        }

        /// <summary>
        /// 按显示次序对实体列表排序。
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static IList<TEntity> SortEntityList<TEntity>(this IList<TEntity> list)
            where TEntity : IEntity, ISortableEntityWithIdKey<long>
        {
            // Fixes TKey to long so callers of a long-keyed entity name only the entity type.
            return SortEntityList<TEntity, long>(list);
        }

        /// <summary>
        /// 按显示次序对实体列表排序（指定实体键为字符型时使用的专门方法）。
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="list"></param>
        /// <param name="idCaseSensitive">字符型的ID是否区分大小写</param>
        /// <returns></returns>
        public static IList<TEntity> SortEntityList<TEntity>(this IList<TEntity> list, bool idCaseSensitive = true)
            where TEntity : IEntity, ISortableEntityWithIdKey<string>
        {
            // String-key counterpart of the generic sort: same empty, single-item and marker
            // handling, only the tie-break on Id differs.
            bool withDisplayLocation = typeof(IEntityWithDisplayLocation).IsAssignableFrom(typeof(TEntity));
            if (list == null || list.Count < 2)
            {
                if (withDisplayLocation && list != null && list.Count == 1)
                    (list[0] as IEntityWithDisplayLocation).DisplayLocation = 2;
                return list;
            }
            // string.Compare's third argument means ignoreCase, hence the negation:
            // idCaseSensitive = true compares case-sensitively. The comparison follows the current
            // culture, so "a10" and "a9" sort as text, not as numbers.
            list.Sort((x, y) =>
            {
                if (x.DisplayOrder == y.DisplayOrder)
                    return string.Compare(x.Id, y.Id, !idCaseSensitive);
                return x.DisplayOrder.CompareTo(y.DisplayOrder);
            });
            if (withDisplayLocation)
            {
                for (int i = 1; i < list.Count - 1; i++) (list[i] as IEntityWithDisplayLocation).DisplayLocation = 0;
                (list[0] as IEntityWithDisplayLocation).DisplayLocation = -1;
                (list[list.Count - 1] as IEntityWithDisplayLocation).DisplayLocation = 1;
            }
            return list;
        }
        #endregion //ISortableEntityWithIdKey<TKey>

        #region ISortableEntity & ITreeEntity<TKey, TTreeEntity>
        /// <summary>
        /// 按显示次序对实体列表排序（支持递归解决子级）。
        /// 指定树型实体键与显示次序列时使用此方法。
        /// 
        /// 使用的条件：
        /// - TTreeEntity : ISortableEntity, ITreeEntity<TKey, TTreeEntity>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> SortTreeEntityList<TTreeEntity, TKey>(this IList<TTreeEntity> list)
            where TTreeEntity : IEntity, ISortableEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Unlike the flat sorts, the list itself must not be null here, since its Count is
            // read straight away; a null Childs on any node is simply skipped further down.
            bool withDisplayLocation = typeof(IEntityWithDisplayLocation).IsAssignableFrom(typeof(TTreeEntity));
            // Only levels of two or more items are sorted, but the loop below still runs for a
            // single item so that its marker is set and its children are visited.
            if (list.Count > 1)
            {
                // Same ordering as the flat sort: DisplayOrder first, then Id through the default
                // comparer of TKey.
                list.Sort((x, y) =>
                {
                    if (x.DisplayOrder == y.DisplayOrder)
                        return Comparer<TKey>.Default.Compare(x.Id, y.Id);
                    return x.DisplayOrder.CompareTo(y.DisplayOrder);
                });
            }
            // Each sibling level is handled on its own: markers describe the position among
            // siblings, not in the whole tree, and each node's Childs are then sorted by the same
            // rules before the next sibling is visited.
            for (int i = 0; i < list.Count; i++)
            {
                if (withDisplayLocation)
                {
                    // Markers are chosen in one chain here, e.g. a level of three siblings gets
                    // -1, 0, 1 and a level of one gets 2.
                    if (list.Count == 1) (list[i] as IEntityWithDisplayLocation).DisplayLocation = 2;
                    else if (i == 0) (list[i] as IEntityWithDisplayLocation).DisplayLocation = -1;
                    else if (i == list.Count - 1) (list[i] as IEntityWithDisplayLocation).DisplayLocation = 1;
                    else (list[i] as IEntityWithDisplayLocation).DisplayLocation = 0;
                }
                // Recursion depth follows the tree depth; a node with an empty Childs list
                // recurses into a call that does nothing.
                if (list[i].Childs != null)
                    SortTreeEntityList<TTreeEntity, TKey>(list[i].Childs);
            }
            return list;
        }

        /// <summary>
        /// 按显示次序对实体列表排序（支持递归解决子级）。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> SortTreeEntityList<TTreeEntity>(this IList<TTreeEntity> list)
            where TTreeEntity : IEntity, ISortableEntity, ITreeEntity<long, TTreeEntity>
        {
            // Long-key shortcut for the tree sort; it forwards with TKey = long and adds nothing
            // else.
            return SortTreeEntityList<TTreeEntity, long>(list);
        }

        /// <summary>
        /// 按显示次序对实体列表排序（支持递归解决子级）。
        /// 指定树型实体键为字符型时用此方法。
        /// 
        /// 使用的条件：
        /// - TTreeEntity : ISortableEntity, ITreeEntity<TTreeEntity>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="list"></param>
        /// <param name="idCaseSensitive">ID是否区分大小写</param>
        /// <returns></returns>
        public static IList<TTreeEntity> SortTreeEntityList<TTreeEntity>(this IList<TTreeEntity> list,
            bool idCaseSensitive = true)
            where TTreeEntity : IEntity, ISortableEntity, ITreeEntity<TTreeEntity>
        {
            // String-key tree sort with the same per-level steps; the case rule is passed down at
            // every level so siblings deep in the tree compare Ids the same way as the roots.
            bool withDisplayLocation = typeof(IEntityWithDisplayLocation).IsAssignableFrom(typeof(TTreeEntity));
            if (list.Count > 1)
            {
                list.Sort((x, y) =>
                {
                    if (x.DisplayOrder == y.DisplayOrder)
                        return string.Compare(x.Id, y.Id, !idCaseSensitive);
                    return x.DisplayOrder.CompareTo(y.DisplayOrder);
                });
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (withDisplayLocation)
                {
                    if (list.Count == 1) (list[i] as IEntityWithDisplayLocation).DisplayLocation = 2;
                    else if (i == 0) (list[i] as IEntityWithDisplayLocation).DisplayLocation = -1;
                    else if (i == list.Count - 1) (list[i] as IEntityWithDisplayLocation).DisplayLocation = 1;
                    else (list[i] as IEntityWithDisplayLocation).DisplayLocation = 0;
                }
                // Forwards idCaseSensitive explicitly; leaving it out would reset children to the
                // default case-sensitive compare.
                if (list[i].Childs != null)
                    SortTreeEntityList(list[i].Childs, idCaseSensitive);
            }
            return list;
        }
        #endregion //ISortableEntity & ITreeEntity

        #region ISortableEntityWithIdKey<TKey>
        /// <summary>
        /// 移动节点（向上或者向下移动指定数量的节点），并重新分配显示顺序（尤其适用于动态排序的列表）。
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="list"></param>
        /// <param name="id"></param>
        /// <param name="direction"></param>
        /// <param name="displayOrderStep">重置列表时的顺序增量</param>
        /// <returns></returns>
        public static IList<TEntity> MoveEntityAndResetDisplayOrder<TEntity, TKey>(this IList<TEntity> list,
            TKey id, MovingDirection direction,
            int displayOrderStep = 10)
            where TEntity : IEntity, ISortableEntityWithIdKey<TKey>
        {
            // With fewer than two items nothing can move, so the list is returned without sorting
            // or renumbering.
            if (list == null || list.Count < 2)
                return list;

            // Sorting first makes list positions match the current DisplayOrder values, so the
            // index found below and the move act on the order the user sees.
            list.SortEntityList<TEntity, TKey>();

            // Linear search for the first entity whose Id compares equal to id; found stays -1
            // when none does.
            int found = -1;
            for (int i = 0; i < list.Count; i++)
            {
                var entity = list[i];
                if (Comparer<TKey>.Default.Compare(entity.Id, id) == 0)
                {
                    found = i;
                    break;
                }
            }
            // An unknown id returns the list as the sort left it: ordered and, where supported,
            // with markers set, but with every DisplayOrder value unchanged.
            if (found < 0)
                return list;

            // MoveItem receives the found position and the requested direction; the renumbering
            // below only reads the list order that results.
            list.MoveItem(found, direction);

            bool withDisplayLocation = typeof(IEntityWithDisplayLocation).IsAssignableFrom(typeof(TEntity));
            // Every item's DisplayOrder is rewritten from its final position, so duplicates and
            // gaps from earlier values are gone after a move.
            for (var i = 0; i < list.Count; i++)
            {
                if (withDisplayLocation)
                {
                    // No case for 2 is needed here, since an earlier return guarantees at least
                    // two items.
                    if (i == 0) (list[i] as IEntityWithDisplayLocation).DisplayLocation = -1;
                    else if (i == list.Count - 1) (list[i] as IEntityWithDisplayLocation).DisplayLocation = 1;
                    else (list[i] as IEntityWithDisplayLocation).DisplayLocation = 0;
                }
                // With the default step 10, positions 0, 1, 2 get 10, 20, 30, leaving room to slot
                // items between them later; any step of 1 or less, including 0 or a negative
                // value, gives 1, 2, 3 instead.
                if (displayOrderStep > 1)
                    list[i].DisplayOrder = (i + 1) * displayOrderStep;
                else
                    list[i].DisplayOrder = i + 1;
            }
            return list;
        }

        /// <summary>
        /// 移动节点（向上或者向下移动指定数量的节点），并重新分配显示顺序（尤其适用于动态排序的列表）。
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="list"></param>
        /// <param name="id"></param>
        /// <param name="direction"></param>
        /// <param name="displayOrderStep">重置列表时的顺序增量</param>
        /// <returns></returns>
        public static IList<TEntity> MoveEntityAndResetDisplayOrder<TEntity>(
            this IList<TEntity> list, long id, MovingDirection direction,
            int displayOrderStep = 10)
            where TEntity : IEntity, ISortableEntityWithIdKey<long>
        {
            // Long-key shortcut for the move; the step is passed through unchanged.
            return MoveEntityAndResetDisplayOrder<TEntity, long>(list, id, direction, displayOrderStep);
        }

        /// <summary>
        /// 移动节点（向上或者向下移动指定数量的节点），并重新分配显示顺序（尤其适用于动态排序的列表）。
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="list"></param>
        /// <param name="id"></param>
        /// <param name="direction"></param>
        /// <param name="idCaseSensitive">ID是否区分大小写</param>
        /// <param name="displayOrderStep">重置列表时的顺序增量</param>
        /// <returns></returns>
        public static IList<TEntity> MoveEntityAndResetDisplayOrder<TEntity>(
            this IList<TEntity> list, string id, MovingDirection direction,
            bool idCaseSensitive = true, int displayOrderStep = 10)
            where TEntity : IEntity, ISortableEntityWithIdKey<string>
        {
            // String-key move with the same steps as the generic version; idCaseSensitive governs
            // both the sort and the Id match.
            if (list == null || list.Count < 2)
                return list;

            // Uses the same case rule as the search below, so entities whose Ids differ only in
            // case sort and match consistently.
            list.SortEntityList(idCaseSensitive);

            int found = -1;
            for (int i = 0; i < list.Count; i++)
            {
                var entity = list[i];
                // Matches when string.Compare returns 0; with idCaseSensitive false an entity with
                // Id "AB" is found for id "ab".
                if (string.Compare(entity.Id, id, !idCaseSensitive) == 0)
                {
                    found = i;
                    break;
                }
            }
            if (found < 0)
                return list;

            list.MoveItem(found, direction);

            bool withDisplayLocation = typeof(IEntityWithDisplayLocation).IsAssignableFrom(typeof(TEntity));
            for (var i = 0; i < list.Count; i++)
            {
                if (withDisplayLocation)
                {
                    if (i == 0) (list[i] as IEntityWithDisplayLocation).DisplayLocation = -1;
                    else if (i == list.Count - 1) (list[i] as IEntityWithDisplayLocation).DisplayLocation = 1;
                    else (list[i] as IEntityWithDisplayLocation).DisplayLocation = 0;
                }
                // Same renumbering as the generic move: step 10 gives 10, 20, 30 and a step of 1
                // or less gives 1, 2, 3.
                if (displayOrderStep > 1)
                    list[i].DisplayOrder = (i + 1) * displayOrderStep;
                else
                    list[i].DisplayOrder = i + 1;
            }
            return list;
        }
        #endregion //ISortableEntityWithIdKey<TKey>

        #region ITreeEntity<TKey, TTreeEntity>
        /// <summary>
        /// 获取树形实体（列表或子级）中第一个符合指定条件的值或子级（递归查找）。
        /// 
        /// 指定树型实体键与显示次序列时使用此方法。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="entity"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static TTreeEntity FirstEntity<TTreeEntity, TKey>(this TTreeEntity entity,
            Func<TTreeEntity, bool> predicate)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // The node itself is tested before any child, so a matching ancestor is returned ahead
            // of any matching descendant.
            if (predicate.Invoke(entity))
                return entity;
            if (entity.Childs != null && entity.Childs.Count > 0)
            {
                // Children are searched in Childs order, each through its whole subtree, and the
                // first subtree that yields a non-null result ends the search.
                foreach (var child in entity.Childs)
                {
                    var ret = child.FirstEntity<TTreeEntity, TKey>(predicate);
                    // A null result from a child's subtree means no match there, and the search
                    // moves on to the next sibling.
                    if (ret != null)
                        return ret;
                }
            }
            // default(TTreeEntity), which is null for a reference type, tells the caller that
            // nothing in this subtree matched.
            return default(TTreeEntity);
        }

        /// <summary>
        /// 获取树形实体（列表或子级）中第一个符合指定条件的值或子级（递归查找）。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="entity"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static TTreeEntity FirstEntity<TTreeEntity>(this TTreeEntity entity,
            Func<TTreeEntity, bool> predicate)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            // String-key form of the same node-first search; the only difference is that no TKey
            // type argument is needed.
            if (predicate.Invoke(entity))
                return entity;
            if (entity.Childs != null && entity.Childs.Count > 0)
            {
                foreach (var child in entity.Childs)
                {
                    var ret = child.FirstEntity(predicate);
                    if (ret != null)
                        return ret;
                }
            }
            return default(TTreeEntity);
        }

        /// <summary>
        /// 获取树形实体（列表或子级）中所有符合指定条件的值或子级（递归查找）。
        /// 
        /// 指定树型实体键与显示次序列时使用此方法。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="entity"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> AllEntities<TTreeEntity, TKey>(this TTreeEntity entity,
            Func<TTreeEntity, bool> predicate)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // One result list is created here and filled by the recursive helper, so matches from
            // every level end up in a single list.
            IList<TTreeEntity> resultList = new List<TTreeEntity>();
            _recursiveFindInEntity<TTreeEntity, TKey>(entity, predicate, resultList);
            return resultList;
        }

        /// <summary>
        /// Adds matches node first, then each child's subtree in Childs order; the starting node is
        /// included when it matches.
        /// </summary>
        private static void _recursiveFindInEntity<TTreeEntity, TKey>(TTreeEntity entity,
            Func<TTreeEntity, bool> predicate,
            IList<TTreeEntity> resultList)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            if (predicate.Invoke(entity))
                resultList.Add(entity);
            if (entity.Childs != null && entity.Childs.Count > 0)
            {
                foreach (var child in entity.Childs)
                {
                    _recursiveFindInEntity<TTreeEntity, TKey>(child, predicate, resultList);
                }
            }
        }

        /// <summary>
        /// 获取树形实体（列表或子级）中所有符合指定条件的值或子级（递归查找）。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="entity"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> AllEntities<TTreeEntity>(this TTreeEntity entity,
            Func<TTreeEntity, bool> predicate)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            // String-key form: same single shared result list and the same order of results.
            IList<TTreeEntity> resultList = new List<TTreeEntity>();
            _recursiveFindInEntity(entity, predicate, resultList);
            return resultList;
        }

        /// <summary>
        /// Same node-first collection as the TKey helper, without a key type argument.
        /// </summary>
        private static void _recursiveFindInEntity<TTreeEntity>(TTreeEntity entity,
            Func<TTreeEntity, bool> predicate,
            IList<TTreeEntity> resultList)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            if (predicate.Invoke(entity))
                resultList.Add(entity);
            if (entity.Childs != null && entity.Childs.Count > 0)
            {
                foreach (var child in entity.Childs)
                {
                    _recursiveFindInEntity(child, predicate, resultList);
                }
            }
        }
        #endregion //ITreeEntity<TKey, TTreeEntity>

        #region ITreeEntity<TKey, TTreeEntity>
        /// <summary>
        /// 查找树型实体中指定ID的实体，使用此方法时：
        /// 
        /// - 指定树型实体键与显示次序列；
        /// 
        /// - 指定了树型实体为ITreeEntity<TKey>；
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="entity"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TTreeEntity FindEntity<TTreeEntity, TKey>(this TTreeEntity entity, TKey id)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Compares Ids through Comparer<TKey>.Default and returns the first node, in
            // node-first order, whose Id equals id; a second node with the same Id further on is
            // not reached.
            return entity.FirstEntity<TTreeEntity, TKey>(o => Comparer<TKey>.Default.Compare(o.Id, id) == 0);
        }

        /// <summary>
        /// 查找树型实体中指定ID的实体，使用此方法时：
        /// 
        /// - 指定树型实体ID类型为long时；
        /// 
        /// - 指定了树型实体为ITreeEntity<long>；
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="entity"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TTreeEntity FindEntity<TTreeEntity>(this TTreeEntity entity, long id)
            where TTreeEntity : IEntity, ITreeEntity<long, TTreeEntity>
        {
            // Long Ids are compared with ==; otherwise the same first-match search.
            return entity.FirstEntity<TTreeEntity, long>(o => o.Id == id);
        }

        /// <summary>
        /// 查找树型实体中指定ID的实体，使用此方法时：
        /// 
        /// - 指定树型实体ID类型为字符型时；
        /// 
        /// - 指定了树型实体为ITreeEntity时；
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="entity"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TTreeEntity FindEntity<TTreeEntity>(this TTreeEntity entity, string id, bool idCaseSensitive = true)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            // Same case rule as the string sorts: with idCaseSensitive false, Ids are compared
            // ignoring case.
            return entity.FirstEntity(o => string.Compare(o.Id, id, !idCaseSensitive) == 0);
        }
        #endregion //ITreeEntity<TKey, TTreeEntity>

        #region ITreeEntity<TKey, TTreeEntity<List<TTreeEntity>>
        /// <summary>
        /// 获取树形列表中第一个符合指定条件的值或子级（递归查找）。
        /// 
        /// 指定树型实体键与显示次序列时使用此方法。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="list"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static TTreeEntity FirstEntity<TTreeEntity, TKey>(this IList<TTreeEntity> list, Func<TTreeEntity, bool> predicate)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Walks the top-level list in order; each item is tested first, and only if it fails
            // is its subtree searched before the next item, so the result is the first match
            // node-first across all roots.
            foreach (var child in list)
            {
                if (predicate.Invoke(child))
                    return child;
                else if (child.Childs != null && child.Childs.Count > 0)
                {
                    // A matching item was already returned above, so its own children are searched
                    // only when the item itself did not match.
                    var ret = child.Childs.FirstEntity<TTreeEntity, TKey>(predicate);
                    if (ret != null)
                        return ret;
                }
            }
            // Nothing in the list or any subtree matched; an empty list also ends here.
            return default(TTreeEntity);
        }

        /// <summary>
        /// 获取树形列表中第一个符合指定条件的值或子级（递归查找）。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="list"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static TTreeEntity FirstEntity<TTreeEntity>(this IList<TTreeEntity> list, Func<TTreeEntity, bool> predicate)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            // String-key form of the list search, with the same order of testing.
            foreach (var child in list)
            {
                if (predicate.Invoke(child))
                    return child;
                else if (child.Childs != null && child.Childs.Count > 0)
                {
                    var ret = child.Childs.FirstEntity(predicate);
                    if (ret != null)
                        return ret;
                }
            }
            return default(TTreeEntity);
        }

        /// <summary>
        /// 获取树形列表中所有符合指定条件的值或子级（递归查找）。
        /// 
        /// 指定树型实体键与显示次序列时使用此方法。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="list"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> AllEntities<TTreeEntity, TKey>(this IList<TTreeEntity> list,
            Func<TTreeEntity, bool> predicate)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Collects every match across all roots into one list, in node-first order.
            IList<TTreeEntity> resultList = new List<TTreeEntity>();
            _recursiveFindInEntityList<TTreeEntity, TKey>(list, predicate, resultList);
            return resultList;
        }

        private static void _recursiveFindInEntityList<TTreeEntity, TKey>(IList<TTreeEntity> list,
            Func<TTreeEntity, bool> predicate,
            IList<TTreeEntity> resultList)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Each item is tested, then its Childs are searched before the next sibling, so a
            // parent always precedes its descendants in the results.
            foreach (var entity in list)
            {
                if (predicate.Invoke(entity))
                    resultList.Add(entity);
                if (entity.Childs != null && entity.Childs.Count > 0)
                    _recursiveFindInEntityList<TTreeEntity, TKey>(entity.Childs, predicate, resultList);
            }
        }

        /// <summary>
        /// 获取树形列表中所有符合指定条件的值或子级（递归查找）。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="list"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> AllEntities<TTreeEntity>(this IList<TTreeEntity> list,
            Func<TTreeEntity, bool> predicate)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            // String-key form: same single result list and the same order.
            IList<TTreeEntity> resultList = new List<TTreeEntity>();
            _recursiveFindInEntityList(list, predicate, resultList);
            return resultList;
        }

        private static void _recursiveFindInEntityList<TTreeEntity>(IList<TTreeEntity> list,
            Func<TTreeEntity, bool> predicate,
            IList<TTreeEntity> resultList)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            foreach (var entity in list)
            {
                // Both the item and its subtree are always visited, so a match does not stop its
                // descendants from being added as well.
                if (predicate.Invoke(entity))
                    resultList.Add(entity);
                if (entity.Childs != null && entity.Childs.Count > 0)
                    _recursiveFindInEntityList(entity.Childs, predicate, resultList);
            }
        }
        #endregion //ITreeEntity<TKey, TTreeEntity<List<TTreeEntity>>

        #region ITreeEntity<TKey, TTreeEntity<List<TTreeEntity>>
        /// <summary>
        /// 查找树型列表中指定ID的实体，使用此方法时：
        /// 
        /// - 指定树型实体键与显示次序列；
        /// 
        /// - 指定了树型实体为ITreeEntity<TKey, TTreeEntity>；
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="list"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TTreeEntity FindEntity<TTreeEntity, TKey>(this IList<TTreeEntity> list, TKey id)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // TKey form of the list lookup: returns the first root or descendant whose Id compares
            // equal through Comparer<TKey>.Default.
            return list.FirstEntity<TTreeEntity, TKey>(o => Comparer<TKey>.Default.Compare(o.Id, id) == 0);
        }

        /// <summary>
        /// 查找树型列表中指定ID的实体，使用此方法时：
        /// 
        /// - 指定树型实体ID类型为long时；
        /// 
        /// - 指定了树型实体为ITreeEntity<long, TTreeEntity>；
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="list"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TTreeEntity FindEntity<TTreeEntity>(this IList<TTreeEntity> list, long id)
            where TTreeEntity : IEntity, ITreeEntity<long, TTreeEntity>
        {
            // Long Ids compared with ==, searched across all roots and their subtrees.
            return list.FirstEntity<TTreeEntity, long>(o => o.Id == id);
        }

        /// <summary>
        /// 查找树型列表中指定ID的实体，使用此方法时：
        /// 
        /// - 指定树型实体ID类型为字符型时；
        /// 
        /// - 指定了树型实体为ITreeEntity<TTreeEntity>；
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="list"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TTreeEntity FindEntity<TTreeEntity>(this IList<TTreeEntity> list, string id, bool idCaseSensitive = true)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            // String Ids matched with the given case rule, searched across all roots and their
            // subtrees.
            return list.FirstEntity(o => string.Compare(o.Id, id, !idCaseSensitive) == 0);
        }
        #endregion //ITreeEntity<TKey, TTreeEntity<List<TTreeEntity>>

        #region IterateEntity
        /// <summary>
        /// 遍历树形列表或者树形列表与所有子级，使用此方法时：
        /// 
        /// - 指定树型实体键与显示次序列；
        /// 
        /// - 指定了树型实体为ITreeEntity<TKey, TTreeEntity>；
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="entity"></param>
        /// <param name="action"></param>
        /// <param name="excludeSelf"></param>
        public static void Iterate<TTreeEntity, TKey>(this TTreeEntity entity, Action<TTreeEntity> action, bool excludeSelf = false)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // excludeSelf only skips the starting node; the recursive calls use the default false,
            // so direct children and every deeper descendant are passed to action.
            if (!excludeSelf)
                action.Invoke(entity);
            if (entity.Childs != null)
            {
                // A node is visited before its children. Childs is enumerated while action runs,
                // which is why the removal methods below collect matches first and detach them
                // afterwards.
                foreach (var child in entity.Childs)
                {
                    child.Iterate<TTreeEntity, TKey>(action);
                }
            }
        }

        /// <summary>
        /// 遍历树形列表或者树形列表与所有子级，使用此方法时：
        /// 
        /// - 指定树型实体为ITreeEntity<TKey>；
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="entity"></param>
        /// <param name="action"></param>
        /// <param name="excludeSelf"></param>
        public static void Iterate<TTreeEntity>(this TTreeEntity entity, Action<TTreeEntity> action, bool excludeSelf = false)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            // String-key form: excludeSelf again affects only the starting node.
            if (!excludeSelf)
                action.Invoke(entity);
            if (entity.Childs != null)
            {
                foreach (var child in entity.Childs)
                {
                    child.Iterate(action);
                }
            }
        }

        /// <summary>
        /// （含所有子级）遍历树形列表，使用此方法时：
        /// 
        /// - 指定树型实体键与显示次序列；
        /// 
        /// - 指定了树型实体为ITreeEntity<TKey>；
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="list"></param>
        /// <param name="action"></param>
        public static void Iterate<TTreeEntity, TKey>(this IList<TTreeEntity> list, Action<TTreeEntity> action)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // No excludeSelf here: every item in the list and all of its descendants are visited,
            // roots before their children.
            foreach (var entity in list)
            {
                entity.Iterate<TTreeEntity, TKey>(action);
            }
        }

        /// <summary>
        /// （含所有子级）遍历树形列表，使用此方法时：
        /// 
        /// - 指定树型实体为ITreeEntity<TKey>；
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="list"></param>
        /// <param name="action"></param>
        public static void Iterate<TTreeEntity>(this IList<TTreeEntity> list, Action<TTreeEntity> action)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            // String-key form of the list walk, visiting the same nodes in the same order.
            foreach (var entity in list)
            {
                entity.Iterate(action);
            }
        }
        #endregion //IterateEntity

        #region RemoveEntity
        /// <summary>
        /// 递归删除树型列表中所有符合指定条件的节点（含其子级节点），然后递归删除没有子级的父级节点（含其子级节点）。
        /// 
        /// 使用此方法时：
        /// 
        /// - 指定树型实体键与显示次序列；
        /// 
        /// - 指定了树型实体为ITreeEntity<TKey, TTreeEntity>；
        /// </summary>
        /// <typeparam name="TTreeEmtity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="list"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> RemoveMatchedEntitiesAndEmptyParents<TTreeEntity, TKey>(this IList<TTreeEntity> list,
            Func<TTreeEntity, bool> match)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Matches are collected in a first pass over the whole tree and detached in a second,
            // so no Childs collection is changed while Iterate is walking it.
            var removingList = new List<TTreeEntity>();
            list.Iterate<TTreeEntity, TKey>(entity =>
            {
                if (match.Invoke(entity))
                {
                    removingList.Add(entity);
                }
            });
            foreach(var entity in removingList)
            {
                // Clearing Childs drops the whole subtree of a matched node along with it.
                entity.Childs?.Clear();
                // A node with no Parent is treated as a top-level item and removed from list; this
                // depends on the Parent links, not on whether the node is actually held in list.
                if (entity.Parent == null)
                    list.Remove(entity);
                else
                {
                    TTreeEntity parent = entity.Parent;
                    // Detaching the node from its parent's Childs may leave that parent empty,
                    // which starts the climb below.
                    parent.Childs?.Remove(entity);
                    // Climbs while the current ancestor has no children left: e.g. for root A > B
                    // > C with only C matched, C leaves B, B is now empty and leaves A, then A is
                    // empty and, having no Parent, leaves list. The climb stops at the first
                    // ancestor that still has a child.
                    while (parent != null && (parent.Childs == null || parent.Childs.Count == 0))
                    {
                        if (parent.Parent == null)
                        {
                            // An ancestor with no Parent is a top-level item, so it is taken out
                            // of list and the loop ends, since nothing sits above it.
                            list.Remove(parent);
                            break;
                        }
                        else
                        {
                            // The empty node is removed from its own parent's Childs, then the
                            // climb moves up one level to test that parent.
                            parent.Parent.Childs?.Remove(parent);
                            parent = parent.Parent;
                        }
                    }
                }
            }
            // The same list instance is returned, now without the matched nodes and any ancestors
            // they left empty.
            return list;
        }

        /// <summary>
        /// 递归删除树型列表中所有符合指定条件的节点（含其子级节点），然后递归删除没有子级的父级节点（含其子级节点）。
        /// 
        /// 使用此方法时：
        /// 
        /// - 指定了树型实体为ITreeEntity<TKey>；
        /// </summary>
        /// <typeparam name="TTreeEmtity"></typeparam>
        /// <param name="list"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> RemoveMatchedEntitiesAndEmptyParents<TTreeEntity>(this IList<TTreeEntity> list, Func<TTreeEntity, bool> match)
            where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            // String-key form with the same two passes: collect matches with Iterate, then clear,
            // detach and climb through empty ancestors.
            var removingList = new List<TTreeEntity>();
            list.Iterate(entity =>
            {
                if (match.Invoke(entity))
                {
                    removingList.Add(entity);
                }
            });
            foreach (var entity in removingList)
            {
                entity.Childs?.Clear();
                if (entity.Parent == null)
                    list.Remove(entity);
                else
                {
                    TTreeEntity parent = entity.Parent;
                    parent.Childs?.Remove(entity);
                    // Same climb as the TKey version: ancestors are removed until one still has a
                    // child or a top-level ancestor has been taken out of list.
                    while (parent != null && (parent.Childs == null || parent.Childs.Count == 0))
                    {
                        if (parent.Parent == null)
                        {
                            list.Remove(parent);
                            break;
                        }
                        else
                        {
                            parent.Parent.Childs?.Remove(parent);
                            parent = parent.Parent;
                        }
                    }
                }
            }
            return list;
        }
        #endregion //RemoveEntity

    }
}
