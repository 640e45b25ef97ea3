/*
 * Adds conditions to FreeSql ISelect query builders and returns the builder for more chaining;
 * nothing here runs the query. Rows are matched by Id, by ParentId for tree links, and by
 * DeleterId, where a null DeleterId is the condition used to keep rows that are not soft-deleted.
 * Most features come as three overloads: one for a generic struct key, one for a long key, and one
 * for a string key whose case-insensitive mode lowers both sides. The recursive methods first add
 * a Where that picks the starting rows, then call AsTreeCte to walk downward, then filter
 * soft-deleted rows and cap the depth with a raw cte_level condition. The private helpers flatten
 * an already loaded tree into a list depth-first and empty each Childs collection.
 */
using FreeSql;
using FreeSql.Internal.CommonProvider;
using System.Linq.Expressions;
using LorvoVio.Utils.Extensions.StringExtension;
using System.Collections.Generic;

namespace LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension;

public static partial class FreeSqlTypesExtensions
{
    /// <summary>
    /// 获取创建该查询的 IFreeSql
    /// </summary>
    public static IFreeSql GetORM<TEntity>(this ISelect<TEntity> iSelect) => (iSelect as Select0Provider)?.Orm;

    /// <summary>
    /// 关闭全局过滤器（如软删除过滤器）
    /// </summary>
    public static ISelect<TEntity> NoneFilter<TEntity>(this ISelect<TEntity> iSelect) => iSelect.DisableGlobalFilter();

    /// <summary>
    /// 构造按字符串 ID 查询的条件，idCaseSensitive 为 null 时区分大小写
    /// </summary>
    internal static ISelect<TEntity> SelectById<TEntity>(this ISelect<TEntity> iSelect, string id, bool? idCaseSensitive)
        where TEntity : IEntityWithIdKey<string>
    {
        // A null flag falls back to true, so passing null for "Ab" compares Id == "Ab" exactly,
        // the same as passing true.
        if (idCaseSensitive ?? true)
            return iSelect.Where(a => a.Id == id);
        // Both the column and the argument are lowered, so a stored "Ab" matches when the caller
        // passes "AB" or "ab".
        return iSelect.Where(a => a.Id.ToLower() == id.ToLower());
    }

    /// <summary>
    /// 构造按 ID 查询软删除实体，getSoftDeletedEntry 为 false 时不包含已标记删除的记录
    /// </summary>
    public static ISelect<TEntity> SelectSoftDeletionEntity<TEntity, TKey>(this ISelect<TEntity> iSelect, TKey id, bool getSoftDeletedEntry = false)
        where TEntity : IEntityWithIdKey<TKey>, ISoftDeletionEntity
        => iSelect.WhereDynamic(id).WhereIf(!getSoftDeletedEntry, a => a.DeleterId == null);

    /// <summary>
    /// 构造按 ID 查询软删除实体，getSoftDeletedEntry 为 false 时不包含已标记删除的记录
    /// </summary>
    public static ISelect<TEntity> SelectSoftDeletionEntity<TEntity>(this ISelect<TEntity> iSelect, long id, bool getSoftDeletedEntry = false)
        where TEntity : IEntityWithIdKey<long>, ISoftDeletionEntity
        => iSelect.Where(a => a.Id == id).WhereIf(!getSoftDeletedEntry, a => a.DeleterId == null);

    /// <summary>
    /// 构造按 ID 查询软删除实体，getSoftDeletedEntry 为 false 时不包含已标记删除的记录
    /// </summary>
    public static ISelect<TEntity> SelectSoftDeletionEntity<TEntity>(this ISelect<TEntity> iSelect, string id, bool idCaseSensitive = true, bool getSoftDeletedEntry = false)
        where TEntity : IEntityWithIdKey<string>, ISoftDeletionEntity
        => iSelect.SelectById(id, idCaseSensitive).WhereIf(!getSoftDeletedEntry, a => a.DeleterId == null);

    /// <summary>
    /// 构造查询所有未被软删除的记录
    /// </summary>
    public static ISelect<TEntity> SelectNonDelEntities<TEntity>(this ISelect<TEntity> iSelect) where TEntity : ISoftDeletionEntity
        => iSelect.Where(a => a.DeleterId == null);

    /// <summary>
    /// 构造查询某个节点的直接子树，parentId 为空时查询顶级节点
    /// </summary>
    public static ISelect<TTreeEntity> SelectDirectChildren<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect, TKey? parentId
    )
        where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>
        where TKey : struct
    {
        // A missing parentId selects root nodes, meaning rows whose ParentId is null.
        if (!parentId.HasValue)
            return iSelect.Where(a => a.ParentId == null);
        // Equals is needed because TKey is an unconstrained struct type parameter, and C# defines
        // no == operator for such a type, lifted or not.
        return iSelect.Where(a => a.ParentId.Equals(parentId));
    }

    /// <summary>
    /// 构造查询某个节点的直接子树，parentId 为空时查询顶级节点
    /// </summary>
    public static ISelect<TTreeEntity> SelectDirectChildren<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect, long? parentId
    )
        where TTreeEntity : IEntity, ITreeEntity<long, TTreeEntity>
        => iSelect.Where(a => a.ParentId == parentId);

    /// <summary>
    /// 构造查询某个节点的直接子树，parentId 为空时查询顶级节点
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <param name="iSelect"></param>
    /// <param name="parentId"></param>
    /// <param name="idCaseSensitive">parentId 参数是否区分大小写，默认区分，使用 Mysql 时建议不区分，顺便改下库排序规则</param>
    /// <returns></returns>
    public static ISelect<TTreeEntity> SelectDirectChildren<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect, string parentId, bool idCaseSensitive = true
    )
        where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
    {
        // When IsNullOrEmpty reports true, the query asks for root nodes with a null ParentId
        // instead of comparing against parentId.
        if (parentId.IsNullOrEmpty())
        {
            return iSelect.Where(a => a.ParentId == null);
        }

        if (idCaseSensitive)
            return iSelect.Where(a => a.ParentId == parentId);

        // Lowering both sides lets a parentId of "NODE1" find children whose ParentId is stored as
        // "node1".
        return iSelect.Where(a => a.ParentId.ToLower() == parentId.ToLower());
    }

    /// <summary>
    /// 构造查询某个节点未被软删除的直接子树，parentId 为空时查询顶级节点
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <param name="iSelect"></param>
    /// <param name="parentId"></param>
    /// <returns></returns>
    public static ISelect<TTreeEntity> SelectNonDelDirectChildren<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect, TKey? parentId
    )
        where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>, ISoftDeletionEntity
        where TKey : struct
    {
        if (!parentId.HasValue)
        {
            iSelect = iSelect.Where(a => a.ParentId == null);
        }
        else
        {
            iSelect = iSelect.Where(a => a.ParentId.Equals(parentId));
        }

        // The deletion condition is chained after whichever parent condition was chosen, so a row
        // must satisfy both.
        return iSelect.Where(a => a.DeleterId == null);
    }

    /// <summary>
    /// 构造查询某个节点未被软删除的直接子树
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <param name="iSelect"></param>
    /// <param name="parentId"></param>
    /// <returns></returns>
    public static ISelect<TTreeEntity> SelectNonDelDirectChildren<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect, long? parentId
    )
        where TTreeEntity : IEntity, ITreeEntity<long, TTreeEntity>, ISoftDeletionEntity
    {
        // Both conditions sit in one expression joined by &&, which gives the same result as two
        // chained Where calls.
        return iSelect
            .Where(a => a.ParentId == parentId && a.DeleterId == null);
    }

    /// <summary>
    /// 构造查询某个节点未被软删除的直接子树，parentId 为空时查询顶级节点
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <param name="iSelect"></param>
    /// <param name="parentId"></param>
    /// <param name="idCaseSensitive">parentId 参数是否区分大小写，默认区分，使用 Mysql 时建议不区分，顺便改下库排序规则</param>
    /// <returns></returns>
    public static ISelect<TTreeEntity> SelectNonDelDirectChildren<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect, string parentId, bool idCaseSensitive = true
    )
        where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>, ISoftDeletionEntity
    {
        if (parentId.IsNullOrEmpty())
        {
            return iSelect
                .Where(a => a.ParentId == null
                    && a.DeleterId == null);
        }

        // Each of the three branches repeats the DeleterId check inside its own expression, so any
        // change to the deletion rule must be made in all of them.
        if (idCaseSensitive)
            return iSelect.Where(
                a => a.ParentId == parentId
                    && a.DeleterId == null);
        return iSelect
            .Where(a => a.ParentId.ToLower() == parentId.ToLower()
                && a.DeleterId == null);
    }

    /// <summary>
    /// 构造查询某个节点及其所有子树(CTE 递归查询)
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <param name="iSelect"></param>
    /// <param name="parentId">父对象 DB 数据中必须已存在</param>
    /// <param name="maxLevel">指定查询 CTE 时允许的最大层</param>
    /// <param name="getSoftDeletedEntries">是否检索软删除数据</param>
    /// <returns></returns>
    public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursive<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect, TKey parentId,
        int? maxLevel = null, bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
        where TKey : struct
    {
        // WhereDynamic matches the entity's primary key against parentId. Conditions added before
        // AsTreeCte become the starting rows of the recursive CTE, so this call must come first.
        iSelect = iSelect.WhereDynamic(parentId);
        // No path selector is given, and up = false walks from the starting row down through its
        // descendants. The starting row itself stays in the result.
        iSelect = iSelect.AsTreeCte(null, false, " -> ");

        //过滤掉软删除的数据
        if (getSoftDeletedEntries is false && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
            iSelect = iSelect.Where(a => (a as ISoftDeletionEntity).DeleterId == null);

        // A null maxLevel, or one of zero or less, adds no limit, because the lifted > comparison
        // is false in those cases. Otherwise, rows whose cte_level is maxLevel or more are
        // dropped; for example, maxLevel 3 keeps only levels below 3. This is raw SQL that relies
        // on alias a and on the cte_level column produced by AsTreeCte.
        if (maxLevel > 0)
            iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
        return iSelect;
    }

    /// <summary>
    /// Long-key shortcut that forwards to the generic overload with TKey fixed to long, so callers
    /// need not spell out both type arguments.
    /// </summary>
    public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursive<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect, long parentId,
        int? maxLevel = null, bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
    {
        return iSelect.SelectSelfAndChildrenRecursive<TTreeEntity, long>(parentId, maxLevel, getSoftDeletedEntries);
    }

    /// <summary>
    /// 构造查询某个节点及其所有子树(CTE 递归查询)
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <param name="iSelect"></param>
    /// <param name="parentId">父对象 DB 数据中必须已存在</param>
    /// <param name="maxLevel">指定查询 CTE 时允许的最大层</param>
    /// <param name="getSoftDeletedEntries">是否检索软删除数据</param>
    /// <param name="idCaseSensitive">parentId 参数是否区分大小写</param>
    /// <returns></returns>
    public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursive<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect, string parentId,
        int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true
    )
        where TTreeEntity : class, ITreeEntity<TTreeEntity>
    {
        // This overload requires a starting node. A null or empty id throws ArgumentNullException
        // instead of falling back to root nodes, unlike the name-path variant.
        if (parentId.IsNullOrEmpty())
            throw new System.ArgumentNullException(nameof(parentId));

        // The starting row is picked by comparing Id directly rather than through WhereDynamic, so
        // that the case-insensitive option can apply. It must still precede AsTreeCte to act as
        // the CTE's starting set.
        if (idCaseSensitive)
            iSelect = iSelect.Where(a => a.Id == parentId);
        else
            //FreeSql 不支持 equalsIgnoreCase 的 lambda 表达式转换，为了日后支持不同类型数据库，采用两个字符串都统一转为小写进行比较
            iSelect = iSelect.Where(a => a.Id.ToLower() == parentId.ToLower());

        // This is the same downward walk as the generic overload: it keeps the starting row, adds
        // no name path, and uses " -> " as the separator.
        iSelect = iSelect.AsTreeCte(null, false, " -> ");

        //过滤掉软删除的数据
        if (getSoftDeletedEntries is false && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
            iSelect = iSelect.Where(a => ((a as ISoftDeletionEntity).DeleterId == null));

        // The same depth cap as the generic overload: null or non-positive values add no limit.
        if (maxLevel > 0)
            iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
        return iSelect;
    }

    /// <summary>
    /// 构造查询某个节点及其所有子树(CTE 递归查询)，并按 Name 生成各节点的路径，parentId 为空时从顶级节点开始
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <param name="iSelect"></param>
    /// <param name="parentId">父对象 DB 数据中必须已存在</param>
    /// <param name="pathSeparator">路径连接符，为空时使用 "/"</param>
    /// <param name="maxLevel">指定查询 CTE 时允许的最大层</param>
    /// <param name="getSoftDeletedEntries">是否检索软删除数据</param>
    /// <returns></returns>
    public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursiveWithNamePath<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect, TKey? parentId, string? pathSeparator = "/",
        int? maxLevel = null, bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntityWithNamePath<TKey, TTreeEntity>
        where TKey : struct
    {
        // Unlike SelectSelfAndChildrenRecursive, a null parentId is accepted here and makes every
        // root node a starting row, so the result spans all trees.
        if (parentId is null)
            iSelect = iSelect.Where(a => a.ParentId == null);
        else
            iSelect = iSelect.WhereDynamic(parentId);

        //如果外界指定的连接符为空值，则直接赋值为特定值
        if (pathSeparator.IsNullOrEmpty())
            pathSeparator = "/";

        // Name is the path selector, so each row's path joins the Name values from the starting
        // row down with pathSeparator. With the default, a node named Leaf under a start node
        // named Root gets Root/Leaf.
        iSelect = iSelect.AsTreeCte(a => a.Name, false, pathSeparator);

        //过滤掉软删除的数据
        if (getSoftDeletedEntries is false && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
            iSelect = iSelect.Where(a => ((a as ISoftDeletionEntity).DeleterId == null));

        // The same depth cap as the other recursive methods, applied after the soft-deletion
        // filter.
        if (maxLevel > 0)
            iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
        return iSelect;
    }

    /// <summary>
    /// Long-key shortcut that forwards to the generic name-path overload with TKey fixed to long,
    /// passing every option through unchanged.
    /// </summary>
    public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursiveWithNamePath<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect, long? parentId, string? pathSeparator = "/",
        int? maxLevel = null, bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntityWithNamePath<long, TTreeEntity>
    {
        return iSelect.SelectSelfAndChildrenRecursiveWithNamePath<TTreeEntity, long>(parentId, pathSeparator, maxLevel, getSoftDeletedEntries);
    }

    /// <summary>
    /// 构造查询某个节点及其所有子树(CTE 递归查询)，并按 Name 生成各节点的路径，parentId 为空时从顶级节点开始
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <param name="iSelect"></param>
    /// <param name="parentId">父对象 DB 数据中必须已存在</param>
    /// <param name="pathSeparator">路径连接符，为空时使用 "/"</param>
    /// <param name="maxLevel">指定查询 CTE 时允许的最大层</param>
    /// <param name="getSoftDeletedEntries">是否检索软删除数据</param>
    /// <param name="idCaseSensitive">parentId 参数是否区分大小写</param>
    /// <returns></returns>
    public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursiveWithNamePath<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect, string parentId, string? pathSeparator = "/",
        int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true
    )
        where TTreeEntity : class, ITreeEntityWithNamePath<TTreeEntity>
    {
        // There are three ways to pick the starting rows: an empty id starts from every root, a
        // case-sensitive call matches Id exactly, and otherwise both sides are lowered.
        if (parentId.IsNullOrEmpty())
            iSelect = iSelect.Where(a => a.ParentId == null);
        else if (idCaseSensitive)
            iSelect = iSelect.Where(a => a.Id == parentId);
        else
            //FreeSql 不支持 equalsIgnoreCase 的 lambda 表达式转换，为了日后支持不同类型数据库，采用两个字符串都统一转为小写进行比较
            iSelect = iSelect.Where(a => a.Id.ToLower() == parentId.ToLower());

        //如果外界指定的连接符为空值，则直接赋值为特定值
        if (pathSeparator.IsNullOrEmpty())
            pathSeparator = "/";

        // The Name-based path and downward walk are the same as in the generic overload. The
        // separator has already been replaced with "/" if it was null or empty.
        iSelect = iSelect.AsTreeCte(a => a.Name, false, pathSeparator);

        //过滤掉软删除的数据
        if (getSoftDeletedEntries is false && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
            iSelect = iSelect.Where(a => ((a as ISoftDeletionEntity).DeleterId == null));

        if (maxLevel > 0)
            iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
        return iSelect;
    }

    /// <summary>
    /// 把树形节点及其各层子节点依次展开到平铺列表中，并清空各节点的子节点集合
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <typeparam name="TKey"></typeparam>
    /// <param name="fromList"></param>
    /// <param name="toList"></param>
    private static void _appendAllNodesTo<TTreeEntity, TKey>(IList<TTreeEntity> fromList, IList<TTreeEntity> toList)
        where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity> where TKey : struct
    {
        // The traversal is pre-order and depth-first: each node is added before its descendants,
        // and they come before the next sibling. For example, A with children B (which has child
        // C) and D gives A, B, C, D.
        foreach (TTreeEntity from in fromList)
        {
            toList.Add(from);
            // Nodes whose Childs is null are added and not descended into. Childs must be an
            // IList<TTreeEntity> at runtime, or the cast below throws InvalidCastException.
            if (from.Childs is not null)
            {
                _appendAllNodesTo<TTreeEntity, TKey>((IList<TTreeEntity>)from.Childs, toList);

                // Clearing happens only after the recursive call has read the children.
                // Afterwards, the listed nodes no longer hold nested children, so the input tree
                // is emptied as a side effect.
                from.Childs.Clear();
            }
        }
    }

    /// <summary>
    /// 把树形节点及其各层子节点连同所在层级依次展开到平铺列表中，并清空各节点的子节点集合
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <typeparam name="TKey"></typeparam>
    /// <param name="fromList"></param>
    /// <param name="toList"></param>
    /// <param name="level"></param>
    private static void _appendAllNodesTo<TTreeEntity, TKey>(IList<TTreeEntity> fromList, IList<EntityCTEResult<TTreeEntity>> toList, int level)
        where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity> where TKey : struct
    {
        foreach (TTreeEntity from in fromList)
        {
            // Each node is wrapped together with its depth. Starting at level 1, the tree A(B(C),
            // D) gives A:1, B:2, C:3, D:2.
            toList.Add(new EntityCTEResult<TTreeEntity>
            {
                Entity = from,
                CTELevel = level,
            });
            if (from.Childs is not null)
            {
                // Children are recorded one level deeper than their parent, and their subtree is
                // fully appended before the next sibling.
                _appendAllNodesTo<TTreeEntity, TKey>((IList<TTreeEntity>)from.Childs, toList, level + 1);

                from.Childs.Clear();
            }
        }
    }

    /// <summary>
    /// 把树形节点及其各层子节点依次展开到平铺列表中，并清空各节点的子节点集合
    /// </summary>
    /// <typeparam name="TTreeEntity"></typeparam>
    /// <param name="fromList"></param>
    /// <param name="toList"></param>
    private static void _appendAllNodesTo<TTreeEntity>(IList<TTreeEntity> fromList, IList<TTreeEntity> toList)
        where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
    {
        // This is the same pre-order flattening for string-keyed trees. With no TKey, the
        // recursive call below can infer its type argument.
        foreach (TTreeEntity from in fromList)
        {
            toList.Add(from);
            if (from.Childs is not null)
            {
                // The type argument is inferred from the cast list. A Childs value that is not an
                // IList<TTreeEntity> makes this cast throw.
                _appendAllNodesTo((IList<TTreeEntity>)from.Childs, toList);

                // The children are cleared after they have been appended, leaving each node in
                // toList without nested children.
                from.Childs.Clear();
            }
        }
    }
}
