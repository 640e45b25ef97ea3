/*
 * Extension methods on FreeSql queries for tree-shaped entities. They run a recursive CTE over
 * parent and child rows and return either a flat list of entities paired with a depth, or a SQL
 * subquery that another entity's query joins on. The string-key list method picks the start rows,
 * calls AsTreeCte, may drop soft-deleted rows, caps the depth and orders by path. The sortable
 * variants hand off to GetSortableEntityTreeList and _appendAllNodesTo instead. The join methods
 * check their string arguments, take the IFreeSql from the query and let _getTreeJoinSql build the
 * subquery text. UpdateDisplayOrder writes DisplayOrder back for a batch of rows.
 */
using FreeSql;
using LorvoVio.EntityBase.Extensions.More;
using System.Linq.Expressions;
using static FreeSql.Internal.GlobalFilter;
using LorvoVio.Utils.Exceptions;
using FreeSql.Internal;
using LorvoVio.Utils.Extensions.StringExtension;

namespace LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension
{
    public static partial class FreeSqlTypesExtensions
    {
        #region Tree
        /// <summary>
        /// 获取模拟的树数据列表(返回IList父子同级数据，不构建树数据，绑定了父子关系)。<br />
        /// 子查询的节点不会被软删除筛选，这在某些场景下很有用，如允许删除根某节点，子节点不变位置。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="parentId">Pid参数，传null，返回全部列表</param>
        /// <param name="maxLevel">树最大层级，传null，返回所有层级列表</param>
        /// <param name="getSoftDeletedEntries">获取已软删除的项</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="EntityCteReferenceException"></exception>
        public static IList<EntityCTEResult<TTreeEntity>> GetSimulateTreeListWithCTEResult<TTreeEntity>(this ISelect<TTreeEntity> iSelect,
            long? parentId = null,
            int? maxLevel = null,
            bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // Fixes the key type to long and forwards every argument to the generic overload.
            return iSelect.GetSimulateTreeListWithCTEResult<TTreeEntity, long>(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// 获取模拟的树数据列表(返回IList父子同级数据，不构建树数据，绑定了父子关系)。<br />
        /// 子查询的节点不会被软删除筛选，这在某些场景下很有用，如允许删除根某节点，子节点不变位置。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="parentId">Pid参数，传null，返回全部列表</param>
        /// <param name="maxLevel">树最大层级，传null，返回所有层级列表</param>
        /// <param name="getSoftDeletedEntries">获取已软删除的项</param>
        public static IList<EntityCTEResult<TTreeEntity>> GetSimulateTreeListWithCTEResult<TTreeEntity>(this ISelect<TTreeEntity> iSelect,
            string? parentId = null,
            int? maxLevel = null,
            bool getSoftDeletedEntries = false,
            bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // Picks the rows that seed the recursion. A null or empty parentId seeds from every
            // root, meaning rows with no parent. Any other value seeds from the single row with
            // that Id, so that node comes back together with its descendants.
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
                    // Both sides are lowercased, so "Ab" and "aB" match the same row when
                    // idCaseSensitive is false.
                    iSelect = iSelect.Where(a => a.Id.ToLower() == parentId.ToLower());
                }
            }

            // Passing a => a.Id as the path selector makes the CTE build cte_path from Id values,
            // which the ordering at the end relies on. Filters added after this call apply to the
            // CTE's output rows.
            iSelect = iSelect.AsTreeCte(a => a.Id);

            if (!getSoftDeletedEntries)
            {
                // The check runs at runtime because TTreeEntity is not constrained to
                // ISoftDeletionEntity. Types without soft deletion skip the filter even when
                // getSoftDeletedEntries is false.
                if (typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
                {
                    // Added after AsTreeCte, so it removes deleted rows from the result rather
                    // than stopping the walk. Children of a deleted node can still be returned.
                    iSelect = iSelect.Where(a => (a as ISoftDeletionEntity).DeleterId == null);
                }
            }

            // A lifted comparison with null is false, so null, zero or a negative maxLevel all
            // leave the depth unlimited.
            if (maxLevel > 0)
            {
                // The limit is raw SQL with the integer written into the text. A maxLevel of 3
                // keeps rows whose raw cte_level is below 3.
                iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
            }

            // Ordering by cte_path puts each node before the rows whose path extends its own. The
            // string inside Convert.ToInt32 names the CTE column, so the selector reads cte_level
            // into level. The stored CTELevel is that value plus one: a raw level of 2 gives 3.
            // With maxLevel 3, raw levels are capped at 2, so no CTELevel exceeds 3.
            return iSelect.OrderBy("a.cte_path").ToList(a => new { entity = a, level = Convert.ToInt32("a.cte_level") })
                .ConvertAll(a => new EntityCTEResult<TTreeEntity>
                {
                    Entity = a.entity,
                    CTELevel = a.level + 1
                });
        }

        /// <summary>
        /// 获取模拟的树数据列表(返回IList父子同级数据，不构建树数据，绑定了父子关系)。<br />
        /// 子查询的节点不会被软删除筛选，这在某些场景下很有用，如允许删除根某节点，子节点不变位置。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="parentId">Pid参数，传null，返回全部列表</param>
        /// <param name="maxLevel">树最大层级，传null，返回所有层级列表</param>
        /// <param name="getSoftDeletedEntries">获取已软删除的项</param>
        public static IList<EntityCTEResult<TTreeEntity>> GetSortableEntitySimulateTreeListWithCTEResult<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId = null,
            int? maxLevel = null,
            bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity
            where TKey : struct
        {
            // The list comes from GetSortableEntityTreeList and is not flattened here.
            var list = iSelect.GetSortableEntityTreeList<TTreeEntity, TKey>(parentId, maxLevel, getSoftDeletedEntries);

            IList<EntityCTEResult<TTreeEntity>> result = new List<EntityCTEResult<TTreeEntity>>();
            // _appendAllNodesTo fills result from list, with 1 passed as the starting level. So
            // CTELevel numbering here does not come from a cte_level column.
            _appendAllNodesTo<TTreeEntity, TKey>(list, result, 1);

            return result;
        }

        /// <summary>
        /// 获取模拟的树数据列表(返回IList父子同级数据，不构建树数据，绑定了父子关系)。<br />
        /// 子查询的节点不会被软删除筛选，这在某些场景下很有用，如允许删除根某节点，子节点不变位置。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="parentId">Pid参数，传null，返回全部列表</param>
        /// <param name="maxLevel">树最大层级，传null，返回所有层级列表</param>
        /// <param name="getSoftDeletedEntries">获取已软删除的项</param>
        public static IList<EntityCTEResult<TTreeEntity>> GetSortableEntitySimulateTreeListWithCTEResult<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId = null,
            int? maxLevel = null,
            bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity
        {
            // Fixes the key type to long and forwards every argument to the generic sortable
            // overload.
            return iSelect.GetSortableEntitySimulateTreeListWithCTEResult<TTreeEntity, long>(parentId, maxLevel, getSoftDeletedEntries);
        }


        /// <summary>
        /// 获取模拟的树数据列表(返回IList父子同级数据，不构建树数据，绑定了父子关系)。<br />
        /// 子查询的节点不会被软删除筛选，这在某些场景下很有用，如允许删除根某节点，子节点不变位置。
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="parentId">Pid参数，传null，返回全部列表</param>
        /// <param name="maxLevel">树最大层级，传null，返回所有层级列表</param>
        /// <param name="getSoftDeletedEntries">获取已软删除的项</param>
        public static IList<EntityCTEResult<TTreeEntity>> GetSortableEntitySimulateTreeListWithCTEResult<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string? parentId = null,
            int? maxLevel = null,
            bool getSoftDeletedEntries = false,
            bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
        {
            // Same path as the generic-key overload, except that idCaseSensitive is also passed to
            // GetSortableEntityTreeList.
            var list = iSelect.GetSortableEntityTreeList<TTreeEntity>(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);

            IList<EntityCTEResult<TTreeEntity>> result = new List<EntityCTEResult<TTreeEntity>>();
            _appendAllNodesTo<TTreeEntity>(list, result, 1);

            return result;
        }

        #endregion

        /// <summary>
        /// 批量更新显示顺序。List中元素至少需要有主键和显示顺序
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="iUpdate"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static int UpdateDisplayOrder<TEntity>(this IUpdate<TEntity> iUpdate, IList<TEntity> list)
            where TEntity : ISortableEntity
        {
            // SetSource matches rows by primary key. UpdateColumns restricts the update to
            // DisplayOrder, so other properties in list can be left unset. The return value is the
            // number of affected rows.
            return iUpdate.SetSource(list)
                .UpdateColumns(a => new { a.DisplayOrder })
                .ExecuteAffrows();
        }


        #region 树加入联接

        /// <summary>
        /// 树数据作为联接<br />
        /// 我知道这很复杂很怪异，可能只有开发人员才会觉得比较牛逼……但是它很有用。
        /// </summary>
        /// <typeparam name="TEntity">需要联接的实体类型</typeparam>
        /// <typeparam name="TTreeEntity">需要暴露的树实体</typeparam>
        /// <typeparam name="TTreeEntityKey">树实体主键类型，必须为可比较的类型，通常为<see cref="int"/>、<see cref="long"/>等</typeparam>
        /// <param name="iSelect"></param>
        /// <param name="treeParentId">需要获取树，null则获取所有</param>
        /// <param name="colToJoin"></param>
        /// <param name="treeSqlAlias"></param>
        /// <param name="withSoftDeletedTreeRows">是否包含软删除</param>
        public static ISelect<TEntity> InnerJoinTreeEntity<TEntity, TTreeEntity, TTreeEntityKey>(this ISelect<TEntity> iSelect,
            TTreeEntityKey? treeParentId, string colToJoin,
            string treeSqlAlias = "qadmin_cte",
            bool withSoftDeletedTreeRows = false)
            where TEntity : IEntity
            where TTreeEntity : class, ITreeEntity<TTreeEntityKey, TTreeEntity>
            where TTreeEntityKey : struct
        {
            // An empty string is rejected with the same ArgumentNullException as null, because
            // both values end up inside the raw join SQL.
            if (colToJoin.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(colToJoin));
            }
            if (treeSqlAlias.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(treeSqlAlias));
            }

            // Uses the query's own IFreeSql, so the tree subquery is rendered for the same
            // database provider as the outer query.
            var fsql = iSelect.GetORM<TEntity>();
            var treeSql = _getTreeJoinSql<TEntity, TTreeEntity, TTreeEntityKey>(
                fsql,
                treeParentId,
                colToJoin,
                treeSqlAlias,
                withSoftDeletedTreeRows);

            // With an inner join, rows whose colToJoin value matches no tree node are dropped.
            // This makes the method work as a "belongs to this subtree" filter.
            return iSelect.InnerJoin(treeSql);
        }

        /// <summary>
        /// 树数据作为左联接<br />
        /// 我知道这很复杂很怪异，可能只有开发人员才会觉得比较牛逼……但是它很有用。
        /// </summary>
        /// <typeparam name="TEntity">需要联接的实体类型</typeparam>
        /// <typeparam name="TTreeEntity">需要暴露的树实体</typeparam>
        /// <typeparam name="TTreeEntityKey">树实体主键类型，必须为可比较的类型，通常为<see cref="int"/>、<see cref="long"/>等</typeparam>
        /// <param name="iSelect"></param>
        /// <param name="treeParentId">需要获取树，null则获取所有</param>
        /// <param name="colToJoin"></param>
        /// <param name="treeSqlAlias"></param>
        /// <param name="withSoftDeletedTreeRows">是否包含软删除</param>
        public static ISelect<TEntity> LeftJoinTreeEntity<TEntity, TTreeEntity, TTreeEntityKey>(this ISelect<TEntity> iSelect,
            TTreeEntityKey? treeParentId, string colToJoin,
            string treeSqlAlias = "qadmin_cte",
            bool withSoftDeletedTreeRows = false)
            where TEntity : IEntity
            where TTreeEntity : class, ITreeEntity<TTreeEntityKey, TTreeEntity>
            where TTreeEntityKey : struct
        {
            if (colToJoin.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(colToJoin));
            }
            if (treeSqlAlias.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(treeSqlAlias));
            }

            var fsql = iSelect.GetORM<TEntity>();
            var treeSql = _getTreeJoinSql<TEntity, TTreeEntity, TTreeEntityKey>(
                fsql,
                treeParentId,
                colToJoin,
                treeSqlAlias,
                withSoftDeletedTreeRows);

            // With a left join, rows that match no tree node are kept, and the tree columns come
            // back null for them.
            return iSelect.LeftJoin(treeSql);
        }


        /// <summary>
        /// Builds the join text in the form (CTE select) alias on colToJoin = alias."Id". colToJoin
        /// is inserted exactly as written, so it must be an expression the outer query can resolve,
        /// such as an aliased column.
        /// </summary>
        private static string _getTreeJoinSql<TEntity, TTreeEntity, TTreeEntityKey>(IFreeSql fsql, TTreeEntityKey? treeParentId, string colToJoin, string treeSqlAlias, bool withSoftDeletedTreeRows)
            where TEntity : IEntity
            where TTreeEntity : class, ITreeEntity<TTreeEntityKey, TTreeEntity>
            where TTreeEntityKey : struct
        {
            var curSelect = fsql.Select<TTreeEntity>();
            // A null treeParentId seeds the CTE from every root. Otherwise it seeds from the one
            // node whose Id equals the value.
            if (treeParentId == null)
            {
                curSelect = curSelect.Where(a => a.ParentId == null);
            }
            else
            {
                curSelect = curSelect.Where(a => a.Id.Equals(treeParentId));
            }

            // No path selector is given because the subquery is only joined, never ordered by
            // path.
            curSelect = curSelect.AsTreeCte();

            if (typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
            {
                // The filter is attached only when withSoftDeletedTreeRows is false. Like the list
                // method, it removes rows from the CTE's output rather than cutting the recursion.
                curSelect = curSelect.WhereIf(!withSoftDeletedTreeRows,
                    a => ((ISoftDeletionEntity)a).DeleterId == null);
            }

            // ToSql renders the tree select as text without running it. The tree table's key
            // column must be named Id, because that name is quoted by the provider rather than
            // read from the mapping.
            return $"({curSelect.ToSql()}) {treeSqlAlias} on {colToJoin} = {treeSqlAlias}.{fsql.QuoteSqlName("Id")}";
        }


        /// <summary>
        /// 树数据作为联接<br />
        /// 我知道这很复杂很怪异，可能只有开发人员才会觉得比较牛逼……但是它很有用。
        /// </summary>
        /// <typeparam name="TEntity">需要联接的实体类型</typeparam>
        /// <typeparam name="TTreeEntity">需要暴露的树实体</typeparam>
        /// <param name="iSelect"></param>
        /// <param name="treeParentId">需要获取树，null则获取所有</param>
        /// <param name="colToJoin"></param>
        /// <param name="treeSqlAlias"></param>
        /// <param name="withSoftDeletedTreeRows">是否包含软删除</param>
        /// <param name="idCaseSensitive"></param>
        public static ISelect<TEntity> InnerJoinTreeEntity<TEntity, TTreeEntity>(this ISelect<TEntity> iSelect,
            string? treeParentId, string colToJoin,
            string treeSqlAlias = "qadmin_cte",
            bool withSoftDeletedTreeRows = false,
            bool idCaseSensitive = true)
            where TEntity : IEntity
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            if (colToJoin.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(colToJoin));
            }
            if (treeSqlAlias.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(treeSqlAlias));
            }

            var fsql = iSelect.GetORM<TEntity>();
            var treeSql = _getTreeJoinSql<TEntity, TTreeEntity>(
                fsql,
                treeParentId,
                colToJoin,
                treeSqlAlias,
                withSoftDeletedTreeRows,
                idCaseSensitive);

            return iSelect.InnerJoin(treeSql);
        }

        /// <summary>
        /// 树数据作为左联接<br />
        /// 我知道这很复杂很怪异，可能只有开发人员才会觉得比较牛逼……但是它很有用。
        /// </summary>
        /// <typeparam name="TEntity">需要联接的实体类型</typeparam>
        /// <typeparam name="TTreeEntity">需要暴露的树实体</typeparam> 
        /// <param name="iSelect"></param>
        /// <param name="treeParentId">需要获取树，null则获取所有</param>
        /// <param name="colToJoin"></param>
        /// <param name="treeSqlAlias"></param>
        /// <param name="withSoftDeletedTreeRows">是否包含软删除</param>
        public static ISelect<TEntity> LeftJoinTreeEntity<TEntity, TTreeEntity>(this ISelect<TEntity> iSelect,
            string? treeParentId, string colToJoin,
            string treeSqlAlias = "qadmin_cte",
            bool withSoftDeletedTreeRows = false,
            bool idCaseSensitive = true)
            where TEntity : IEntity
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            if (colToJoin.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(colToJoin));
            }
            if (treeSqlAlias.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(treeSqlAlias));
            }

            var fsql = iSelect.GetORM<TEntity>();
            var treeSql = _getTreeJoinSql<TEntity, TTreeEntity>(
                fsql,
                treeParentId,
                colToJoin,
                treeSqlAlias,
                withSoftDeletedTreeRows,
                idCaseSensitive);

            return iSelect.LeftJoin(treeSql);
        }

        /// <summary>
        /// String-key twin of the generic builder above. The differences are that an empty
        /// treeParentId also seeds from the roots, and that idCaseSensitive chooses between exact
        /// and lowercase Id matching.
        /// </summary>
        private static string _getTreeJoinSql<TEntity, TTreeEntity>(IFreeSql fsql, string? treeParentId, string colToJoin, string treeSqlAlias, bool withSoftDeletedTreeRows, bool idCaseSensitive)
            where TEntity : IEntity
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            var curSelect = fsql.Select<TTreeEntity>();
            if (treeParentId.IsNullOrEmpty())
            {
                curSelect = curSelect.Where(a => a.ParentId == null);
            }
            else
            {
                if (idCaseSensitive)
                {
                    curSelect = curSelect.Where(a => a.Id == treeParentId);
                }
                else
                {
                    curSelect = curSelect.Where(a => a.Id.ToLower() == treeParentId.ToLower());
                }
            }

            curSelect = curSelect.AsTreeCte();

            if (typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
            {
                curSelect = curSelect.WhereIf(!withSoftDeletedTreeRows,
                    a => ((ISoftDeletionEntity)a).DeleterId == null);
            }

            // Produces the same join shape as the generic builder, so the inner and left variants
            // differ only in the join they call.
            return $"({curSelect.ToSql()}) {treeSqlAlias} on {colToJoin} = {treeSqlAlias}.{fsql.QuoteSqlName("Id")}";
        }

        #endregion
    }
}
