/*
 * Extension methods on FreeSql ISelect queries that add default or caller-chosen sort order, look
 * entities up by id, check whether they exist, and read parent/child trees. The ordering methods
 * append OrderBy clauses to the builder and return it, so the order of the calls sets the sort
 * priority. The lookup methods build their query with a matching Select... method and then run it
 * with FirstAsync, CountAsync or ToListAsync, so the filtering rules live in those builders. The
 * tree methods use FreeSql's recursive CTE queries, where each row carries a cte_level and a
 * cte_path. _appendAllNodesTo flattens a nested tree back into rows tagged with their depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FreeSql;
using LorvoVio.EntityBase.Extensions.More;

namespace LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension
{
    public static partial class FreeSqlTypesExtensions
    {
        /// <summary>
        /// Flattens a nested tree depth-first: each node is added before its descendants, and each
        /// child gets its parent's level plus one. For example, root A with child B, which has
        /// child C, called with level 0, gives (A,0), (B,1), (C,2). Childs is cast to IList, so the
        /// recursion relies on every node's Childs implementing IList&lt;TTreeEntity&gt;.
        /// </summary>
        private static void _appendAllNodesTo<TTreeEntity>(IList<TTreeEntity> fromList,
            IList<EntityCTEResult<TTreeEntity>> toList, int level) where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            foreach (var node in fromList)
            {
                toList.Add(new EntityCTEResult<TTreeEntity> { Entity = node, CTELevel = level });
                if (node.Childs != null)
                {
                    _appendAllNodesTo((IList<TTreeEntity>)node.Childs, toList, level + 1);
                    // Emptied only after its subtree has been copied, so every flattened entity
                    // ends up with an empty Childs list. The hierarchy then survives only through
                    // CTELevel and the order of the list.
                    node.Childs.Clear();
                }
            }
        }

        /// <summary>
        /// 按Entity定义的默认排序字段排序
        /// </summary>
        public static ISelect<TEntity> OrderByEntity<TEntity, TKey>(this ISelect<TEntity> iSelect, bool idDescending = false) where TEntity : IEntityWithIdKey<TKey>, ISortableEntity
        {
            if (!idDescending)
            {
                // DisplayOrder is appended first, so it is the primary key of the sort and Id only
                // breaks ties between equal DisplayOrder values.
                return iSelect.OrderBy(a => a.DisplayOrder).OrderBy(a => a.Id);
            }
            else
            {
                return iSelect.OrderBy(a => a.DisplayOrder).OrderByDescending(a => a.Id);
            }
        }

        /// <summary>
        /// 按Entity定义的默认排序字段排序
        /// </summary>
        public static ISelect<TEntity> OrderByEntity<TEntity>(this ISelect<TEntity> iSelect, bool idDescending = false)
          where TEntity : ISortableEntityWithIdKey
        {
            // Same ordering as the generic overload, for entities whose Id type is fixed by
            // ISortableEntityWithIdKey.
            if (!idDescending)
            {
                return iSelect.OrderBy(a => a.DisplayOrder)
                    .OrderBy(a => a.Id);
            }
            else
            {
                return iSelect.OrderBy(a => a.DisplayOrder)
                    .OrderByDescending(a => a.Id);
            }
        }

        /// <summary>
        /// 按Entity字段设置默认排序，如果传入的 excludeSortFields 里包含，则不添加
        /// </summary>
        /// <param name="excludeSortFields">要排除的字段名</param>
        public static ISelect<TEntity> SetDefaultOrderBy<TEntity, TKey>(this ISelect<TEntity> iSelect,
            bool defaultDescending = true, string excludeSortFields = null) where TEntity : IEntityWithIdKey<TKey>
        {
            // Holds the excluded field names in lower case, so the checks below match them
            // case-insensitively.
            var lowSortFields = new List<string>();
            if (!string.IsNullOrEmpty(excludeSortFields))
            {
                foreach (var item in excludeSortFields.Split(','))
                {
                    var v = item.Trim();
                    // The test is > 0, not >= 0, so a leading dot is not treated as a table
                    // prefix. Only the part after the first dot is kept, so with "x.y.z" only "y"
                    // remains.
                    if (v.IndexOf('.') > 0)
                    {
                        v = v.Split('.')[1].Trim(); //消除表名
                    }

                    // For example, "a.CreatedTime desc" becomes "CreatedTime desc" in the step
                    // above and "CreatedTime" here, and is stored as "createdtime".
                    if (v.IndexOf(' ') > 0)
                    {
                        v = v.Split(' ')[0].Trim(); //消除order by desc
                    }

                    // Strips one layer of SQL Server, standard and MySQL identifier quoting, so
                    // that "[Id]" or "`Id`" still counts as an exclusion of Id.
                    v = v.TrimStart('[').TrimEnd(']').TrimStart('"').TrimEnd('"').TrimStart('`').TrimEnd('`').Trim();
                    if (v != "")
                    {
                        lowSortFields.Add(v.ToLower()); //忽略大小写
                    }
                }
            }

            // The clauses below are appended in a fixed priority: DisplayOrder ascending, then
            // CreatedTime, then Id. Each one is added only if the entity type has that field and
            // the caller has not excluded it. DisplayOrder is always ascending, whatever
            // defaultDescending says.
            if (typeof(ISortableEntity).IsAssignableFrom(typeof(TEntity)) && !lowSortFields.Contains("DisplayOrder".ToLower()))
            {
                iSelect = iSelect.OrderBy(a => ((ISortableEntity)a).DisplayOrder);
            }

            if (typeof(IAuditEntity).IsAssignableFrom(typeof(TEntity)) && !lowSortFields.Contains("CreatedTime".ToLower()))
            {
                //数据库自增Id与创建时间是相关的，如果主键为自增Id，不添加创建时间的排序，使用Id排序即可 2022-06-14
                if (typeof(TKey) == typeof(string) || !typeof(IEntityWithAutoIdKey).IsAssignableFrom(typeof(TEntity)))
                {
                    if (defaultDescending)
                    {
                        iSelect = iSelect.OrderByDescending(a => ((IAuditEntity)a).CreatedTime); //日期排序，从最近到以前
                    }
                    else
                    {
                        iSelect = iSelect.OrderBy(a => ((IAuditEntity)a).CreatedTime);
                    }
                }
            }

            // Id goes last, as a tiebreaker that makes the order deterministic when the earlier
            // fields are equal.
            if (!lowSortFields.Contains("Id".ToLower()))
            {
                //默认按ID降序排序，性能比创建时间要好  2022-06-14
                if (defaultDescending)
                {
                    iSelect = iSelect.OrderByDescending(a => a.Id);
                }
                else
                {
                    iSelect = iSelect.OrderBy(a => a.Id);
                }
            }
            return iSelect;
        }

        /// <summary>
        /// 按Entity字段设置默认排序，如果传入的 excludeSortFields 里包含，则不添加
        /// </summary>
        /// <param name="excludeSortFields">要排除的字段名</param>
        public static ISelect<TEntity> SetDefaultOrderBy<TEntity>(this ISelect<TEntity> iSelect,
            bool defaultDescending = true, string excludeSortFields = null) where TEntity : IEntityWithIdKey
        {
            // Fixes TKey to long, so the string-key CreatedTime rule in the generic method never
            // applies through this overload.
            return SetDefaultOrderBy<TEntity, long>(iSelect, defaultDescending, excludeSortFields);
        }

        /// <summary>
        /// 设置按指定字段排序
        /// </summary>
        public static ISelect<TEntity> SetOrderBy<TEntity>(this ISelect<TEntity> iSelect, string sortField,
            string sortDirection = null)
        {
            // sortField is a comma list such as "t.[Name] desc, Code". sortDirection is an
            // optional comma list matched to it by position. A null or empty sortField leaves the
            // query unchanged.
            var sortFields = sortField?.Split(',');
            if (sortFields != null && sortFields.Length > 0)
            {
                var sortDirections = sortDirection?.Split(',');
                for (int i = 0; i < sortFields.Length; i++)
                {
                    // Single quotes are removed before parsing, so no quote from the field text
                    // reaches the raw ORDER BY string built below.
                    var v = sortFields[i].Replace("'", "", StringComparison.Ordinal).Trim();
                    if (v != "")
                    {
                        string tableAlias = "";
                        string direction = "";
                        if (v.IndexOf('.') > 0)
                        {
                            var arr = v.Split('.');
                            tableAlias = arr[0].Trim();
                            v = arr[1].Trim();
                        }

                        // Trace for "t.[Name] desc": the alias step gave "t" and "[Name] desc",
                        // and this step splits off "desc", leaving "[Name]". The trim below gives
                        // "Name", and the clause becomes "t." plus the quoted Name plus " DESC".
                        if (v.IndexOf(' ') > 0)
                        {
                            direction = v.Substring(v.IndexOf(' ')).Trim();
                            v = v.Substring(0, v.IndexOf(' '));
                        }

                        v = v.TrimStart('[').TrimEnd(']').TrimStart('"').TrimEnd('"').TrimStart('`').TrimEnd('`')
                            .Trim();
                        if (v != "")
                        {
                            // The alias falls back to "a", FreeSql's default alias for the main
                            // table, when none is given or it contains anything but letters,
                            // digits and underscores. This keeps the prefix to a plain identifier.
                            if (tableAlias == "" || !tableAlias.All(c => char.IsLetterOrDigit(c) || c == '_'))
                            {
                                tableAlias = "a";
                            }

                            // A direction written inline wins over the positional sortDirection
                            // entry. With "Name,Code" and "desc", Name sorts DESC and Code, having
                            // no entry, sorts ascending.
                            if (direction == "")
                            {
                                if (sortDirections != null && i < sortDirections.Length)
                                {
                                    //不区分大小写比较
                                    if (sortDirections[i].Trim().Equals("Desc", StringComparison.OrdinalIgnoreCase))
                                    {
                                        direction = " DESC";
                                    }
                                }
                            }
                            else
                            {
                                // Any inline word other than "desc", in any case, including "asc"
                                // or a typo, gives ascending order.
                                direction = direction.Equals("Desc", StringComparison.OrdinalIgnoreCase) ? " DESC" : "";
                            }

                            // Each field appends its own raw-SQL OrderBy, so the fields take
                            // priority in the order they were listed. The column name goes through
                            // QuoteSqlName, while the alias and direction are used as already
                            // validated above.
                            iSelect = iSelect.OrderBy(tableAlias + "." + GetORM(iSelect).QuoteSqlName(v) + direction);
                        }
                    }
                }
            }

            return iSelect;
        }

        /// <summary>
        /// 根据ID查询Entity
        /// </summary>
        public static Task<TEntity> GetEntityAsync<TEntity, TKey>(this ISelect<TEntity> iSelect, TKey id) where TEntity : IEntityWithIdKey<TKey>
        {
            // The id filter comes from SelectEntity, and FirstAsync takes the first matching row.
            return SelectEntity<TEntity, TKey>(iSelect, id).FirstAsync();
        }

        /// <summary>
        /// 根据ID查询Entity
        /// </summary>
        /// <param name="id">实体记录ID</param>
        public static Task<TEntity> GetEntityAsync<TEntity>(this ISelect<TEntity> iSelect, long id) where TEntity : IEntityWithIdKey<long>
        {
            return SelectEntity(iSelect, id).FirstAsync();
        }

        /// <summary>
        /// 根据ID查询Entity
        /// </summary>
        /// <param name="iSelect">查询构造器</param>
        /// <param name="id">实体记录ID</param>
        /// <param name="idCaseSensitive">ID是否区分大小写,默认区分大小写</param>
        public static Task<TEntity> GetEntityAsync<TEntity>(this ISelect<TEntity> iSelect, string id, bool idCaseSensitive = true) where TEntity : IEntityWithIdKey<string>
        {
            return SelectEntity(iSelect, id, idCaseSensitive).FirstAsync();
        }

        /// <summary>
        /// 根据ID检查Entity是否存在
        /// </summary>
        public static async Task<bool> EntityExistsAsync<TEntity, TKey>(this ISelect<TEntity> iSelect, TKey id) where TEntity : IEntityWithIdKey<TKey>
        {
            // WhereIf adds the id condition only when id is not null. With a null id the count
            // covers every row left after NoneFilter, so the result is true whenever any row
            // remains.
            var rowsCount = await iSelect.NoneFilter().WhereIf(id != null, a => a.Id.Equals(id)).CountAsync();
            return rowsCount > 0;
        }

        /// <summary>
        /// 根据ID检查Entity是否存在
        /// </summary>
        public static async Task<bool> EntityExistsAsync<TEntity>(this ISelect<TEntity> iSelect, long id) where TEntity : IEntityWithIdKey<long>
        {
            // The long key is a value type and cannot be null, so the id condition is always
            // applied.
            var rowsCount = await iSelect.NoneFilter().Where(a => a.Id == id).CountAsync();
            return rowsCount > 0;
        }

        /// <summary>
        /// 根据ID检查Entity是否存在
        /// </summary>
        /// <param name="id">实体记录ID</param>
        /// <param name="idCaseSensitive">ID是否区分大小写,默认true。<para />如果数据库是MSSQL，区分大小写比较可能会比较慢</param>
        public static async Task<bool> EntityExistsAsync<TEntity>(this ISelect<TEntity> iSelect, string id, bool idCaseSensitive = true) where TEntity : IEntityWithIdKey<string>
        {
            // In both branches a null id adds no condition, as in the generic overload. The
            // case-insensitive branch lowers both sides in SQL, which compares without regard to
            // case whatever the column collation.
            if (idCaseSensitive)
            {
                // When the comparison is case-sensitive it uses ==; when it is case-insensitive
                // both sides are lowered, as the other string id lookups do.
                var rowsCount = await iSelect.NoneFilter().WhereIf(id != null, a => a.Id == id).CountAsync();
                return rowsCount > 0;
            }
            else
            {
                // The second ToLower only runs when the condition is added, which WhereIf does
                // only for a non-null id, so it does not throw here.
                var rowsCount = await iSelect.NoneFilter().WhereIf(id != null, a => a.Id.ToLower() == id.ToLower()).CountAsync();
                return rowsCount > 0;
            }
        }

        /// <summary>
        /// 根据ID查询Entity
        /// </summary>
        /// <param name="getSoftDeletedEntry">是否获取已经标记为删除的记录条目</param>
        public static Task<TEntity> GetSoftDeletionEntityAsync<TEntity, TKey>(this ISelect<TEntity> iSelect, TKey id,
            bool getSoftDeletedEntry = false)
            where TEntity : IEntityWithIdKey<TKey>, ISoftDeletionEntity
        {
            // Whether soft-deleted rows may match is decided inside SelectSoftDeletionEntity,
            // according to getSoftDeletedEntry.
            return SelectSoftDeletionEntity<TEntity, TKey>(iSelect, id, getSoftDeletedEntry).FirstAsync();
        }

        /// <summary>
        /// 根据ID查询Entity
        /// </summary>
        /// <param name="getSoftDeletedEntry">是否获取已经标记为删除的记录条目</param>
        public static Task<TEntity> GetSoftDeletionEntityAsync<TEntity>(this ISelect<TEntity> iSelect, long id,
            bool getSoftDeletedEntry = false)
            where TEntity : IEntityWithIdKey<long>, ISoftDeletionEntity
        {
            return SelectSoftDeletionEntity(iSelect, id, getSoftDeletedEntry).FirstAsync();
        }

        /// <summary>
        /// 根据ID查询Entity
        /// </summary>
        /// <param name="iSelect">查询构造器</param>
        /// <param name="id">实体记录ID</param>
        /// <param name="idCaseSensitive">ID是否区分大小写,默认区分大小写</param>
        /// <param name="getSoftDeletedEntry">是否获取已经标记为删除的记录条目</param>
        public static Task<TEntity> GetSoftDeletionEntityAsync<TEntity>(this ISelect<TEntity> iSelect, string id,
            bool idCaseSensitive = true,
            bool getSoftDeletedEntry = false)
            where TEntity : IEntityWithIdKey<string>, ISoftDeletionEntity
        {
            return SelectSoftDeletionEntity(iSelect, id, idCaseSensitive, getSoftDeletedEntry).FirstAsync();
        }

        /// <summary>
        /// 查询树型实体Entity的第一级所有子节点
        /// <para> parentId为null时，获取ParentId为NULL的记录</para>
        /// </summary>
        public static Task<List<TTreeEntity>> GetDirectChildrenAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId) where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity> where TKey : struct
        {
            // Runs the direct-children query built by SelectDirectChildren and returns all matches
            // as a list.
            return SelectDirectChildren<TTreeEntity, TKey>(iSelect, parentId).ToListAsync();
        }

        /// <summary>
        /// 查询树型实体Entity的第一级所有子节点
        /// <para> parentId为null时，获取ParentId为NULL的记录</para>
        /// </summary>
        public static Task<List<TTreeEntity>> GetDirectChildrenAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId) where TTreeEntity : IEntity, ITreeEntity<long, TTreeEntity>
        {
            return SelectDirectChildren<TTreeEntity>(iSelect, parentId).ToListAsync();
        }

        /// <summary>
        /// 查询树型实体Entity的第一级所有子节点
        /// <para> parentId为null时，获取ParentId为NULL的记录</para>
        /// </summary>
        /// <param name="idCaseSensitive">parentId是否区分大小写,默认true。<para />如果数据库是MSSQL，区分大小写比较可能会比较慢</param>
        public static Task<List<TTreeEntity>> GetDirectChildrenAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId, bool idCaseSensitive = true) where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
        {
            return SelectDirectChildren<TTreeEntity>(iSelect, parentId, idCaseSensitive).ToListAsync();
        }

        /// <summary>
        /// 查询树型实体Entity的第一级所有子节点中未删除记录
        /// <para> parentId为null时，获取ParentId为NULL的记录</para>
        /// </summary>
        public static Task<List<TTreeEntity>> GetNonDelDirectChildrenAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId)
            where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity>, ISoftDeletionEntity where TKey : struct
        {
            // Same shape as GetDirectChildrenAsync, with the soft-deletion filtering applied by
            // SelectNonDelDirectChildren.
            return SelectNonDelDirectChildren<TTreeEntity, TKey>(iSelect, parentId).ToListAsync();
        }

        /// <summary>
        /// 查询树型实体Entity的第一级所有子节点中未删除记录
        /// <para> parentId为null时，获取ParentId为NULL的记录</para>
        /// </summary>
        public static Task<List<TTreeEntity>> GetNonDelDirectChildrenAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId) where TTreeEntity : IEntity, ITreeEntity<long, TTreeEntity>, ISoftDeletionEntity
        {
            return SelectNonDelDirectChildren<TTreeEntity>(iSelect, parentId).ToListAsync();
        }

        /// <summary>
        /// 查询树型实体Entity的第一级所有子节点中未删除记录
        /// <para> parentId为null时，获取ParentId为NULL的记录</para>
        /// </summary>
        /// <param name="idCaseSensitive">parentId是否区分大小写,默认true。<para />如果数据库是MSSQL，区分大小写比较可能会比较慢</param>
        public static Task<List<TTreeEntity>> GetNonDelDirectChildrenAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId, bool idCaseSensitive = true) where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>, ISoftDeletionEntity
        {
            return SelectNonDelDirectChildren<TTreeEntity>(iSelect, parentId, idCaseSensitive).ToListAsync();
        }

        /// <summary>
        /// 递归查询指定ParentId下的所有数据
        /// </summary>
        /// <param name="maxLevel">迭代层级数</param>
        /// <param name="getSoftDeletedEntries">是否获取已经标记为删除的记录条目</param>
        public static Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey parentId, int? maxLevel = null, bool getSoftDeletedEntries = false) where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity> where TKey : struct
        {
            // The recursive query, including the level limit and the soft-delete choice, is built
            // by SelectSelfAndChildrenRecursive. Only its execution happens here.
            iSelect = SelectSelfAndChildrenRecursive<TTreeEntity, TKey>(iSelect, parentId, maxLevel, getSoftDeletedEntries);
            return iSelect.ToListAsync();
        }

        /// <summary>
        /// 递归查询指定ParentId下的所有数据
        /// </summary>
        /// <param name="maxLevel">迭代层级数</param>
        /// <param name="getSoftDeletedEntries">是否获取已经标记为删除的记录条目</param>
        public static Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long parentId, int? maxLevel = null, bool getSoftDeletedEntries = false) where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // Forwards with TKey fixed to long.
            return GetSelfAndChildrenRecursiveAsync<TTreeEntity, long>(iSelect, parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// 递归查询指定ParentId下的所有数据
        /// </summary>
        /// <param name="maxLevel">迭代层级数</param>
        /// <param name="getSoftDeletedEntries">是否获取已经标记为删除的记录条目</param>
        /// <param name="idCaseSensitive">parentId是否区分大小写,默认true。<para />如果数据库是MSSQL，区分大小写比较可能会比较慢</param>
        public static Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true) where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            iSelect = SelectSelfAndChildrenRecursive(iSelect, parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
            return iSelect.ToListAsync();
        }

        /// <summary>
        /// 递归查询指定ParentId下的所有数据
        /// </summary>
        /// <param name="pathSeparator">路径分隔符</param>
        /// <param name="noRootNameInNamePath">路径中是否不包含根节点名称</param>
        /// <param name="maxLevel">迭代层级数</param>
        /// <param name="getSoftDeletedEntries">是否获取已经标记为删除的记录条目</param>
        public static async Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveWithNamePathAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId, string pathSeparator = "/", bool noRootNameInNamePath = false, int? maxLevel = null, bool getSoftDeletedEntries = false) where TTreeEntity : class, ITreeEntityWithNamePath<TKey, TTreeEntity> where TKey : struct
        {
            // The recursive query is built with pathSeparator, so cte_path holds the names joined
            // by that separator. noRootNameInNamePath is applied only afterwards, in _setNamePath.
            iSelect = SelectSelfAndChildrenRecursiveWithNamePath<TTreeEntity, TKey>(iSelect, parentId, pathSeparator, maxLevel, getSoftDeletedEntries);
            // The string "a.cte_path" in the projection reads the path column produced by the CTE
            // query next to each entity, instead of being returned as a literal value.
            var list = await iSelect.ToListAsync(p => new { entity = p, path = "a.cte_path" });
            // _setNamePath receives the entity together with its raw path, and the result list
            // holds one entity per row, in query order.
            return list.ConvertAll(p => _setNamePath(p.entity, p.path, pathSeparator, noRootNameInNamePath));
        }

        /// <summary>
        /// 递归查询指定ParentId下的所有数据
        /// </summary>
        /// <param name="pathSeparator">路径分隔符</param>
        /// <param name="noRootNameInNamePath">路径中是否不包含根节点名称</param>
        /// <param name="maxLevel">迭代层级数</param>
        /// <param name="getSoftDeletedEntries">是否获取已经标记为删除的记录条目</param>
        public static Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveWithNamePathAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId, string pathSeparator = "/", bool noRootNameInNamePath = false, int? maxLevel = null, bool getSoftDeletedEntries = false) where TTreeEntity : class, ITreeEntityWithNamePath<long, TTreeEntity>
        {
            return GetSelfAndChildrenRecursiveWithNamePathAsync<TTreeEntity, long>(iSelect, parentId, pathSeparator, noRootNameInNamePath, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// 递归查询指定ParentId下的所有数据
        /// </summary>
        /// <param name="pathSeparator">路径分隔符</param>
        /// <param name="noRootNameInNamePath">路径中是否不包含根节点名称</param>
        /// <param name="maxLevel">迭代层级数</param>
        /// <param name="getSoftDeletedEntries">是否获取已经标记为删除的记录条目</param>
        /// <param name="idCaseSensitive">parentId是否区分大小写,默认true。<para />如果数据库是MSSQL，区分大小写比较可能会比较慢</param>
        public static async Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveWithNamePathAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId, string pathSeparator = "/", bool noRootNameInNamePath = false, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true) where TTreeEntity : class, ITreeEntityWithNamePath<TTreeEntity>
        {
            iSelect = SelectSelfAndChildrenRecursiveWithNamePath(iSelect, parentId, pathSeparator, maxLevel, getSoftDeletedEntries, idCaseSensitive);
            var list = await iSelect.ToListAsync(p => new { entity = p, path = "a.cte_path" });
            // Same projection and path step as the generic overload. Here the string parentId and
            // the idCaseSensitive choice only affect how the query is built.
            return list.ConvertAll(p => _setNamePath(p.entity, p.path, pathSeparator, noRootNameInNamePath));
        }

        /// <summary>
        /// 按ParentId分组查询所有的树型数据，并将所有节点都保存在Childs属性中
        /// </summary>
        /// <param name="parentId">分组查询的父Id，不传入则查询ParentId为NULL的分组</param>
        public static Task<List<TTreeEntity>> GetTreeListAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId = default, int? maxLevel = null, bool getSoftDeletedEntries = false) where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity> where TKey : struct
        {
            // With no parentId the tree starts from the top-level rows whose ParentId is null.
            // Otherwise WhereDynamic filters by primary key, so the tree starts from the row whose
            // Id equals parentId, and that node is itself included.
            if (!parentId.HasValue)
            {
                iSelect = iSelect.Where(a => a.ParentId == null);
            }
            else
            {
                iSelect = iSelect.WhereDynamic(parentId);
            }

            // Turns the starting rows into a downward recursive CTE (the false argument), with "
            // -> " as the separator of cte_path.
            iSelect = iSelect.AsTreeCte(null, false, " -> ");
            if (!getSoftDeletedEntries)
            {
                // The filter is added only for entity types that implement ISoftDeletionEntity. It
                // treats a null DeleterId as not deleted.
                if (typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity))) //软删除过滤器
                {
                    iSelect = iSelect.Where(a => (a as ISoftDeletionEntity).DeleterId == null);
                }
            }
            // maxLevel is nullable, so a null value makes the comparison false, as does zero or a
            // negative value. In those cases the depth is not limited.
            if (maxLevel > 0)
            {
                // The root rows have cte_level 0, so a maxLevel of 2 keeps the root rows and their
                // direct children.
                iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
            }

            // ToTreeListAsync nests the flat CTE rows into Childs, so the list returned holds only
            // the starting nodes, with their descendants below them.
            return iSelect.ToTreeListAsync();
        }
    }
}
