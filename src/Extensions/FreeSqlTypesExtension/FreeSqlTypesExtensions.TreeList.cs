/*
 * Extension methods on FreeSql's ISelect that load tree-shaped entities through their ParentId/Id
 * relation. Each operation comes in three overloads: a generic struct key, a long key that fixes
 * TKey and forwards, and a string key with optional case-insensitive id matching. Several of them
 * build a recursive CTE with AsTreeCte, starting from the root rows (null ParentId) or from one
 * given id. They then drop soft-deleted rows unless asked not to, cap the depth using cte_level,
 * and return either a nested tree from ToTreeList or a flat list ordered by cte_path. Sortable
 * variants sort the nested tree first and then flatten it depth-first through AppendTreeNodesTo.
 * Name-path variants read the CTE path column with each entity and write it into NamePath through
 * _setNamePath.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using FreeSql;
using LorvoVio.EntityBase.Extensions.EntityExtension;
using LorvoVio.Utils.Extensions.StringExtension;

#endregion

namespace LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension;

public static partial class FreeSqlTypesExtensions
{
    /// <summary>
    /// Runs the query built by SelectNonDelDirectChildren for the given parent id and materializes
    /// the rows into a list.
    /// </summary>
    public static IList<TTreeEntity> GetNonDelDirectChildren<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect,
        TKey? parentId
    )
        where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>, ISoftDeletionEntity
        where TKey : struct =>
        iSelect.SelectNonDelDirectChildren(parentId).ToList();

    /// <summary>
    /// Same as the generic overload with TKey fixed to long, so callers with long ids need no
    /// explicit type arguments.
    /// </summary>
    public static IList<TTreeEntity> GetNonDelDirectChildren<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        long? parentId
    )
        where TTreeEntity : IEntity, ITreeEntity<long, TTreeEntity>, ISoftDeletionEntity =>
        iSelect.SelectNonDelDirectChildren(parentId).ToList();

    /// <summary>
    /// String-id variant; idCaseSensitive is passed through to SelectNonDelDirectChildren, which
    /// decides how the parent id is matched.
    /// </summary>
    public static IList<TTreeEntity> GetNonDelDirectChildren<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        string parentId,
        bool idCaseSensitive = true
    )
        where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>, ISoftDeletionEntity =>
        iSelect.SelectNonDelDirectChildren(parentId, idCaseSensitive).ToList();


    /// <summary>
    /// Runs the recursive query from SelectSelfAndChildrenRecursive as a flat list with no nesting;
    /// maxLevel and getSoftDeletedEntries are only passed through.
    /// </summary>
    public static IList<TTreeEntity> GetSelfAndChildrenRecursive<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect,
        TKey parentId,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
        where TKey : struct
    {
        // The returned query replaces iSelect, so any filters the caller already put on iSelect
        // stay in the recursive query.
        iSelect = iSelect.SelectSelfAndChildrenRecursive(
            parentId,
            maxLevel,
            getSoftDeletedEntries
        );
        return iSelect.ToList();
    }

    public static IList<TTreeEntity> GetSelfAndChildrenRecursive<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        long parentId,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    ) where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
    {
        // Fixes TKey to long and forwards every argument unchanged.
        return iSelect.GetSelfAndChildrenRecursive<TTreeEntity, long>(parentId, maxLevel,
            getSoftDeletedEntries);
    }

    public static IList<TTreeEntity> GetSelfAndChildrenRecursive<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        string parentId,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false,
        bool idCaseSensitive = true
    )
        where TTreeEntity : class, ITreeEntity<TTreeEntity>
    {
        // String-id counterpart; idCaseSensitive is handed to the query builder together with the
        // other options.
        iSelect = iSelect.SelectSelfAndChildrenRecursive(
            parentId,
            maxLevel,
            getSoftDeletedEntries,
            idCaseSensitive
        );
        return iSelect.ToList();
    }

    /// <summary>
    /// Loads the start node and its descendants along with each row's CTE path, and stores that
    /// path in NamePath. pathSeparator must match the separator the query builder uses, or
    /// _setNamePath will not find it when it strips the root name.
    /// </summary>
    public static IList<TTreeEntity> GetSelfAndChildrenRecursiveWithNamePath<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect,
        TKey? parentId,
        string pathSeparator = "/",
        bool noRootNameInNamePath = false,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntityWithNamePath<TKey, TTreeEntity>
        where TKey : struct
    {
        iSelect = iSelect.SelectSelfAndChildrenRecursiveWithNamePath(
            parentId,
            pathSeparator,
            maxLevel,
            getSoftDeletedEntries
        );
        // The string literal "a.cte_path" in the projection names the CTE column, so each result
        // pairs the entity with that row's raw path text; ConvertAll then writes it into NamePath.
        return iSelect
            .ToList(p => new
            {
                entity = p,
                path = "a.cte_path"
            }).ConvertAll(p => _setNamePath(p.entity, p.path, pathSeparator, noRootNameInNamePath));
    }

    public static IList<TTreeEntity> GetSelfAndChildrenRecursiveWithNamePath<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        long? parentId,
        string pathSeparator = "/",
        bool noRootNameInNamePath = false,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    ) where TTreeEntity : class, ITreeEntityWithNamePath<long, TTreeEntity>
    {
        // Fixes TKey to long and forwards, keeping the argument order of the generic overload.
        return iSelect.GetSelfAndChildrenRecursiveWithNamePath<TTreeEntity, long>(parentId, pathSeparator,
            noRootNameInNamePath, maxLevel, getSoftDeletedEntries);
    }

    public static IList<TTreeEntity> GetSelfAndChildrenRecursiveWithNamePath<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        string parentId,
        string pathSeparator = "/",
        bool noRootNameInNamePath = false,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false,
        bool idCaseSensitive = true
    )
        where TTreeEntity : class, ITreeEntityWithNamePath<TTreeEntity>
    {
        // The separator is passed to the query builder so the path is joined with it; _setNamePath
        // later looks for the same separator.
        iSelect = iSelect.SelectSelfAndChildrenRecursiveWithNamePath(
            parentId,
            pathSeparator,
            maxLevel,
            getSoftDeletedEntries,
            idCaseSensitive
        );
        // Same projection as the generic overload: the entity is paired with the raw cte_path
        // column and each pair is turned into an entity with NamePath set.
        return iSelect
            .ToList(p => new
            {
                entity = p,
                path = "a.cte_path"
            }).ConvertAll(p => _setNamePath(p.entity, p.path, pathSeparator, noRootNameInNamePath));
    }

    /// <summary>
    /// 把 CTE 查询得到的路径写入 NamePath，noRootNameInNamePath 时去掉路径开头的起始节点名称
    /// </summary>
    private static TTreeEntity _setNamePath<TTreeEntity>(TTreeEntity entity, string path, string pathSeparator, bool noRootNameInNamePath)
        where TTreeEntity : ITreeEntityWithNamePath
    {
        // The full path is assigned first, so when noRootNameInNamePath is false the entity keeps
        // the unmodified CTE path.
        entity.NamePath = path;
        if (noRootNameInNamePath)
        {
            // An empty separator would make IndexOf return 0 and nothing would be stripped, so it
            // falls back to "/" for this search only.
            if (pathSeparator.IsNullOrEmpty())
            {
                pathSeparator = "/";
            }

            // IndexOf returns null when NamePath is null; in the check below, null > 0 is false,
            // so a null path is left as it is.
            var indexOf = entity.NamePath?.IndexOf(pathSeparator, StringComparison.Ordinal);
            // Strips only when the separator appears after at least one character. For example
            // "Root/A/B" gives index 4, then "/A/B", then "A/B". A path with no separator, such as
            // the start node's own "Root", gives -1 and keeps its name. A path that starts with
            // the separator gives 0 and is unchanged.
            if (indexOf > 0)
            {
                entity.NamePath = entity.NamePath[indexOf.Value..]
                    .TrimStartOnce(pathSeparator, StringComparison.Ordinal);
            }
        }

        return entity;
    }

    /// <summary>
    /// Builds a nested tree. A null parentId starts from every row whose ParentId is null;
    /// otherwise it starts from the single row whose primary key equals parentId. The rows returned
    /// are the top-level nodes, with descendants filled into Childs by ToTreeList.
    /// </summary>
    public static IList<TTreeEntity> GetTreeList<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect,
        TKey? parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
        where TKey : struct
    {
        if (!parentId.HasValue)
        {
            iSelect = iSelect.Where(p => p.ParentId == null);
        }
        else
        {
            // WhereDynamic matches the value against the entity's primary key, which is how the
            // start row is chosen when a key is given.
            iSelect = iSelect.WhereDynamic(parentId);
        }

        // AsTreeCte turns the start-row filter above into the anchor of a recursive CTE that walks
        // down to descendants, so the filter must be applied before this call.
        iSelect = iSelect.AsTreeCte();

        // The soft-delete filter is added only when the entity type implements
        // ISoftDeletionEntity, since the cast inside the lambda needs that interface. A null
        // DeleterId marks a row as not deleted.
        if (!getSoftDeletedEntries && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
        {
            iSelect = iSelect.Where(p => ((ISoftDeletionEntity)p).DeleterId == null);
        }

        // A null maxLevel, zero or a negative value leaves the depth unlimited, because the
        // comparison is false in each case. With maxLevel 3, only rows whose cte_level is below 3
        // are kept.
        if (maxLevel > 0)
        {
            iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
        }

        // ToTreeList nests the flat CTE rows into Childs collections and returns only the
        // top-level nodes.
        return iSelect.ToTreeList();
    }

    public static IList<TTreeEntity> GetTreeList<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        long? parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
    {
        // Fixes TKey to long; a null parentId still means start from the roots.
        return iSelect.GetTreeList<TTreeEntity, long>(parentId, maxLevel, getSoftDeletedEntries);
    }

    /// <summary>
    /// String-id tree. A null or empty parentId both mean start from the roots, and parentId is
    /// compared with Id, not through WhereDynamic.
    /// </summary>
    public static IList<TTreeEntity> GetTreeList<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        string parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false,
        bool idCaseSensitive = true
    )
        where TTreeEntity : class, ITreeEntity<TTreeEntity>
    {
        if (parentId.IsNullOrEmpty())
        {
            iSelect = iSelect.Where(a => a.ParentId == null);
        }
        else
        {
            if (idCaseSensitive)
            {
                iSelect = iSelect.Where(a => a.Id == parentId);
            }
            else
            {
                // Lowercases both sides inside the query expression, so the comparison ignores
                // case wherever the lowered forms are equal.
                iSelect = iSelect.Where(a => a.Id.ToLower() == parentId.ToLower());
            }
        }

        iSelect = iSelect.AsTreeCte();

        if (!getSoftDeletedEntries && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
        {
            iSelect = iSelect.Where(p => ((ISoftDeletionEntity)p).DeleterId == null);
        }

        if (maxLevel > 0)
        {
            iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
        }

        return iSelect.ToTreeList();
    }

    /// <summary>
    /// Same filtering as GetTreeList, but returns a flat list in which each subtree follows its
    /// root, instead of a nested tree.
    /// </summary>
    public static IList<TTreeEntity> GetSimulateTreeList<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect,
        TKey? parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
        where TKey : struct
    {
        if (!parentId.HasValue)
        {
            iSelect = iSelect.Where(p => p.ParentId == null);
        }
        else
        {
            iSelect = iSelect.WhereDynamic(parentId);
        }

        // The path selector a.Id + "" turns the key into text, so cte_path is built from the ids
        // along the chain from the start row.
        iSelect = iSelect.AsTreeCte(a => a.Id + "");

        if (!getSoftDeletedEntries && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
        {
            iSelect = iSelect.Where(p => ((ISoftDeletionEntity)p).DeleterId == null);
        }

        if (maxLevel > 0)
        {
            iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
        }

        // Sorting on the path string keeps each row after the rows whose paths are prefixes of its
        // own, so ancestors come before their descendants.
        return iSelect.OrderBy("a.cte_path").ToList();
    }

    public static IList<TTreeEntity> GetSimulateTreeList<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        long? parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
    {
        // Fixes TKey to long and forwards.
        return iSelect.GetSimulateTreeList<TTreeEntity, long>(
            parentId,
            maxLevel,
            getSoftDeletedEntries
        );
    }

    /// <summary>
    /// String-id flat list; the Id value is already text, so it is used as the path selector
    /// directly.
    /// </summary>
    public static IList<TTreeEntity> GetSimulateTreeList<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        string parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false,
        bool idCaseSensitive = true
    )
        where TTreeEntity : class, ITreeEntity<TTreeEntity>
    {
        if (parentId.IsNullOrEmpty())
        {
            iSelect = iSelect.Where(a => a.ParentId == null);
        }
        else
        {
            if (idCaseSensitive)
            {
                iSelect = iSelect.Where(a => a.Id == parentId);
            }
            else
            {
                iSelect = iSelect.Where(a => a.Id.ToLower() == parentId.ToLower());
            }
        }

        iSelect = iSelect.AsTreeCte(a => a.Id);

        if (!getSoftDeletedEntries && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
        {
            iSelect = iSelect.Where(p => ((ISoftDeletionEntity)p).DeleterId == null);
        }

        if (maxLevel > 0)
        {
            iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
        }

        return iSelect.OrderBy("a.cte_path").ToList();
    }

    /// <summary>
    /// Loads the nested tree through GetTreeList and then sorts it with SortTreeEntityList. The
    /// return value of that call is ignored and the same list instance is returned.
    /// </summary>
    public static IList<TTreeEntity> GetSortableEntityTreeList<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect,
        TKey? parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity
        where TKey : struct
    {
        var resultList = iSelect.GetTreeList(parentId, maxLevel, getSoftDeletedEntries);
        resultList.SortTreeEntityList<TTreeEntity, TKey>();

        return resultList;
    }

    public static IList<TTreeEntity> GetSortableEntityTreeList<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        long? parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity
    {
        // Fixes TKey to long and forwards.
        return iSelect.GetSortableEntityTreeList<TTreeEntity, long>(
            parentId,
            maxLevel,
            getSoftDeletedEntries
        );
    }

    /// <summary>
    /// String-id sortable tree; idCaseSensitive is used both to find the start row and for the sort
    /// call.
    /// </summary>
    public static IList<TTreeEntity> GetSortableEntityTreeList<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        string parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false,
        bool idCaseSensitive = true
    )
        where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
    {
        var resultList = iSelect.GetTreeList(
            parentId,
            maxLevel,
            getSoftDeletedEntries,
            idCaseSensitive
        );
        resultList.SortTreeEntityList(idCaseSensitive);

        return resultList;
    }

    /// <summary>
    /// Flattens a nested tree into resultList in depth-first pre-order: each node comes before its
    /// children, and siblings keep their list order. For example, roots A (children A1, A2) and B
    /// give A, A1, A2, B. A null or empty nodeList adds nothing.
    /// </summary>
    private static void AppendTreeNodesTo<TTreeEntity, TKey>(
        IList<TTreeEntity> nodeList,
        IList<TTreeEntity> resultList
    )
        where TTreeEntity : ITreeEntity<TKey, TTreeEntity>, ISortableEntity
        where TKey : struct
    {
        if (nodeList?.Any() != true)
        {
            return;
        }

        foreach (var node in nodeList)
        {
            AppendAllNodesTo(node, resultList);
        }

        return;

        void AppendAllNodesTo(TTreeEntity subNode, ICollection<TTreeEntity> result)
        {
            result.Add(subNode);
            // A null or empty Childs marks a leaf, which ends this branch of the recursion.
            if (subNode.Childs is not { Count: > 0 })
            {
                return;
            }

            foreach (var child in subNode.Childs)
            {
                AppendAllNodesTo(child, result);
            }
        }
    }

    /// <summary>
    /// Gets the sorted nested tree and flattens it. The flat order therefore follows the sort order
    /// at each level, unlike GetSimulateTreeList, which orders by cte_path.
    /// </summary>
    public static IList<TTreeEntity> GetSortableEntitySimulateTreeList<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect,
        TKey? parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity
        where TKey : struct
    {
        var treeList =
            iSelect.GetSortableEntityTreeList(parentId, maxLevel, getSoftDeletedEntries);
        // A fresh list is filled so the top-level tree list returned by GetSortableEntityTreeList
        // is left unchanged.
        IList<TTreeEntity> resultList = [];
        AppendTreeNodesTo<TTreeEntity, TKey>(treeList, resultList);

        return resultList;
    }

    public static IList<TTreeEntity> GetSortableEntitySimulateTreeList<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        long? parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity
    {
        // Fixes TKey to long and forwards.
        return iSelect.GetSortableEntitySimulateTreeList<TTreeEntity, long>(
            parentId,
            maxLevel,
            getSoftDeletedEntries
        );
    }

    /// <summary>
    /// String-key counterpart of the pre-order flattening above; it differs only in the interface
    /// constraint.
    /// </summary>
    private static void AppendTreeNodesTo<TTreeEntity>(
        IList<TTreeEntity> nodeList,
        IList<TTreeEntity> resultList
    )
        where TTreeEntity : ITreeEntity<TTreeEntity>, ISortableEntity
    {
        if (nodeList?.Any() != true)
        {
            return;
        }

        foreach (var node in nodeList)
        {
            AppendAllNodesTo(node, resultList);
        }

        return;

        void AppendAllNodesTo(TTreeEntity subNode, ICollection<TTreeEntity> result)
        {
            result.Add(subNode);
            if (subNode.Childs is not { Count: > 0 })
            {
                return;
            }

            foreach (var child in subNode.Childs)
            {
                AppendAllNodesTo(child, result);
            }
        }
    }

    /// <summary>
    /// String-id variant: sorts the tree, then flattens it depth-first into a new list.
    /// </summary>
    public static IList<TTreeEntity> GetSortableEntitySimulateTreeList<TTreeEntity>(
        this ISelect<TTreeEntity> iSelect,
        string parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false,
        bool idCaseSensitive = true
    )
        where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
    {
        var treeList =
            iSelect.GetSortableEntityTreeList(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        IList<TTreeEntity> resultList = [];
        AppendTreeNodesTo<TTreeEntity>(treeList, resultList);

        return resultList;
    }

    /// <summary>
    /// Flat list ordered by cte_path, like GetSimulateTreeList, but each entity is wrapped together
    /// with its depth.
    /// </summary>
    public static IList<EntityCTEResult<TTreeEntity>> GetSimulateTreeListWithCTEResult<TTreeEntity, TKey>(
        this ISelect<TTreeEntity> iSelect,
        TKey? parentId = null,
        int? maxLevel = null,
        bool getSoftDeletedEntries = false
    )
        where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
        where TKey : struct
    {
        if (!parentId.HasValue)
        {
            iSelect = iSelect.Where(p => p.ParentId == null);
        }
        else
        {
            iSelect = iSelect.WhereDynamic(parentId);
        }

        iSelect = iSelect.AsTreeCte(a => a.Id + "");

        if (!getSoftDeletedEntries && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
        {
            iSelect = iSelect.Where(p => ((ISoftDeletionEntity)p).DeleterId == null);
        }

        if (maxLevel > 0)
        {
            iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
        }

        // Convert.ToInt32 over the column name "a.cte_level" reads each row's CTE level in the
        // projection. The stored CTELevel is that value plus one; for example, a row with
        // cte_level 2 gets CTELevel 3.
        return iSelect.OrderBy("a.cte_path").ToList(p => new
        {
            entity = p,
            level = Convert.ToInt32("a.cte_level")
        }).ConvertAll(p => new EntityCTEResult<TTreeEntity>
        {
            Entity = p.entity,
            CTELevel = p.level + 1
        });
    }
}
