using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Linq.Expressions;
using LorvoVio.Utils.Extensions.StringExtension;
using FreeSql;
using LorvoVio.EntityBase.Extensions.EntityExtension;

namespace LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension
{
    /// <summary>
    /// FreeSql的类型扩展方法, 为一些FreeSql类型提供便捷方法.
    /// </summary>
    public static partial class FreeSqlTypesExtensions
    {
        /// <summary>
        /// 通过 CTE 获取主键为 long 的 <see cref="ITreeEntity{TKey, TTreeEntity}"/> 类型的树的列表.
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetTreeListAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity> => GetTreeListAsync<TTreeEntity, long>(iSelect, parentId, maxLevel, getSoftDeletedEntries);

        /// <summary>
        /// 通过 CTE 获取主键为 string 的 <see cref="ITreeEntity{TTreeEntity}"/> 类型的树的列表. 当 <paramref name="parentId"/> 为空时,
        /// 会查找无 ParentId 的值的最顶级节点开始的树. 当 <paramref name="maxLevel"/> 为 null 时, 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点.
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空时查询以当前类型TTreeEntity的实体为根的整个树.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <param name="idCaseSensitive">id 是否区分大小写</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetTreeListAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true) where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // An empty string is treated like null here: the query starts from every root whose
            // ParentId is null, so several top-level trees can come back together.
            if (parentId.IsNullOrEmpty()) iSelect = iSelect.Where(a => a.ParentId == null);
            else if (idCaseSensitive) iSelect = iSelect.Where(a => a.Id == parentId);
            else iSelect = iSelect.Where(a => a.Id.ToLower() == parentId.ToLower());
            // AsTreeCte must come after the start-node Where above, because that filter picks the
            // CTE anchor rows that the recursion expands from. Filters added after this call (soft
            // deletion, level) apply to the expanded result rather than to the anchor.
            iSelect = iSelect.AsTreeCte();
            // 当 getSoftDeletedEntry 为 false 而当前获取数据的实体 TTreeEntity 类型时自动筛选软删除实体的实体 时：添加 DeleterId = null 条件判断：
            if (!getSoftDeletedEntries && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity))) iSelect = iSelect.Where(a => (a as ISoftDeletionEntity).DeleterId == null);
            // maxLevel is interpolated straight into raw SQL against the cte_level column that
            // AsTreeCte adds. A null or non-positive value adds no filter, so the whole subtree
            // comes back. With maxLevel = 3, rows with cte_level 0 to 2 are kept and level 3 is
            // dropped, so the bound is exclusive.
            if (maxLevel > 0) iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
            // FreeSql的扩展方法:
            return iSelect.ToTreeListAsync();
        }

        /// <summary>
        /// 通过模拟 CTE 获取 <see cref="ITreeEntity{TKey, TTreeEntity}"/> 类型的树的列表, (该树可以指定节点开始, 并可以指定正向小于等于(但不包含)节点最大层数. 当 <paramref name="parentId"/> 为 null时, 
        /// 会查找树的最顶级结果节点(这意味着该获取的列表会去除 ParentId 的值可以等于自己的当前菜单Id, 及无 ParentId 的值的树型节点, 即: 该列表可能包含最顶级的节点). 当 <paramref name="maxLevel"/> 为 null 时, 
        /// 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点. 注意: 自动筛选软删除, 为 false 时, 级联查询仍然可以查询到其下级软删除的所有实体(因为该表tree可能存储着未软删除的实体, 以及 siblings 节点等); 
        /// 当为 true 时, 不筛选被软删除的实体.
        /// <b>注意：模拟CTE的方法有性能问题, 建议模拟CTE的方法仅用于测试：你可以通过相应的对比测试比较。<see cref="GetTreeListAsync"/>能获取CTE时应该使用 <see cref="GetTreeListAsync"/> 方法。以上两个方法基于的 ITreeEntity的 TKey 一定要相同, 只能选择一个方法。</b>
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>  
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSimulateTreeListAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false) where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity> where TKey: struct
        {
            // A null parentId anchors on all rows with no parent. A value is matched through
            // WhereDynamic, which treats it as a primary key value rather than comparing against
            // the Id property by name.
            if (!parentId.HasValue) iSelect = iSelect.Where(a => a.ParentId == null);
            else iSelect = iSelect.WhereDynamic(parentId.Value);   
            // 模拟CTE进行树操作：
            iSelect = iSelect.AsTreeCte<TTreeEntity>(a => a.Id + "");
            // 当 getSoftDeletedEntry 为 false 而当前获取数据的实体 TTreeEntity 类型时自动筛选删除实体的实体 时：添加 DeleterId = null 条件判断：
            if (!getSoftDeletedEntries && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity))) iSelect = iSelect.Where(a => (a as ISoftDeletionEntity).DeleterId == null);
            // Same exclusive bound as the string overload. cte_level starts at the anchor, so
            // maxLevel = 1 yields only the anchor rows and maxLevel = 2 adds their children.
            if (maxLevel > 0) iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
            // FreeSql的扩展方法： 
            return iSelect.OrderBy("a.cte_path").ToListAsync();
        }

        /// <summary>
        /// 通过模拟 CTE 获取 <see cref="ITreeEntity{TKey, TTreeEntity}"/> 类型的树的列表, (该树可以指定节点开始, 并可以指定正向小于等于(但不包含)节点最大层数. 当 <paramref name="parentId"/> 为 null时, 
        /// 会查找树的最顶级结果节点(这意味着该获取的列表会去除 ParentId 的值可以等于自己的当前菜单Id, 及无 ParentId 的值的树型节点, 即: 该列表可能包含最顶级的节点). 当 <paramref name="maxLevel"/> 为 null 时, 
        /// 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点. 注意: 自动筛选软删除, 为 false 时, 级联查询仍然可以查询到其下级软删除的所有实体(因为该表tree可能存储着未软删除的实体, 以及 siblings 节点等); 
        /// 当为 true 时, 不筛选被软删除的实体.
        /// <b>注意：模拟CTE的方法有性能问题, 建议模拟CTE的方法仅用于测试：你可以通过相应的对比测试比较。<see cref="GetTreeListAsync"/>能获取CTE时应该使用 <see cref="GetTreeListAsync"/> 方法。以上两个方法基于的 ITreeEntity的 TKey 一定要相同, 只能选择一个方法。</b>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>   
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSimulateTreeListAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false) where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
            => GetSimulateTreeListAsync<TTreeEntity, long>(iSelect, parentId, maxLevel, getSoftDeletedEntries);

        /// <summary>
        /// 通过模拟 CTE 获取 <see cref="ITreeEntity{TKey, TTreeEntity}"/> 类型的树的列表, (该树可以指定节点开始, 并可以指定正向小于等于(但不包含)节点最大层数. 当 <paramref name="parentId"/> 为 null时, 
        /// 会查找树的最顶级结果节点(这意味着该获取的列表会去除 ParentId 的值可以等于自己的当前菜单Id, 及无 ParentId 的值的树型节点, 即: 该列表可能包含最顶级的节点). 当 <paramref name="maxLevel"/> 为 null 时, 
        /// 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点. 注意: 自动筛选软删除, 为 false 时, 级联查询仍然可以查询到其下级软删除的所有实体(因为该表tree可能存储着未软删除的实体, 以及 siblings 节点等); 
        /// 当为 true 时, 不筛选被软删除的实体.
        /// <b>注意：模拟CTE的方法有性能问题, 建议模拟CTE的方法仅用于测试：你可以通过相应的对比测试比较。<see cref="GetTreeListAsync"/>能获取CTE时应该使用 <see cref="GetTreeListAsync"/> 方法。以上两个方法基于的 ITreeEntity的 TKey 一定要相同, 只能选择一个方法。</b>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>   
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <param name="idCaseSensitive">id 是否区分大小写</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSimulateTreeListAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true) where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // The case-insensitive branch lowercases both sides, so the database compares
            // LOWER(Id) with the lowered argument. This usually prevents an index on Id from being
            // used.
            if (parentId.IsNullOrEmpty()) iSelect = iSelect.Where(a => a.ParentId == null);
            else if (idCaseSensitive) iSelect = iSelect.Where(a => a.Id == parentId);
            else iSelect = iSelect.Where(a => a.Id.ToLower() == parentId.ToLower());
            // 模拟CTE进行树操作：
            iSelect = iSelect.AsTreeCte<TTreeEntity>(a => a.Id);
            // 当 getSoftDeletedEntry 为 false 而当前获取数据的实体 TTreeEntity 类型时自动筛选删除实体的实体 时：添加 DeleterId = null 条件判断：
            if (!getSoftDeletedEntries && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity))) iSelect = iSelect.Where(a => (a as ISoftDeletionEntity).DeleterId == null);
            // Same exclusive cte_level bound as the other overloads. Because the value is
            // interpolated into SQL, it has to stay an int.
            if (maxLevel > 0) iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
            // FreeSql的扩展方法： 
            return iSelect.OrderBy("a.cte_path").ToListAsync();
        }

        /// <summary>
        /// 通过 CTE 获取 <see cref="ITreeEntity{TKey, TTreeEntity}"/> 类型的以 <see cref="ISortableEntity.DisplayOrder"/> 排序的树的列表, (该树可以指定节点开始, 并可以指定正向小于等于(但不包含)节点最大层数. 当 <paramref name="parentId"/> 为 null时, 
        /// 会查找树的最顶级结果节点(这意味着该获取的列表会去除 ParentId 的值可以等于自己的当前菜单Id, 及无 ParentId 的值的树型节点, 即: 该列表可能包含最顶级的节点. 当 <paramref name="maxLevel"/> 为 null 时, 
        /// 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点. 
        /// <para>注意: 自动筛选软删除, 为 false 时, 级联查询仍然可以查询到其下级软删除的所有实体(因为该表tree可能存储着未软删除的实体, 以及 siblings 节点等); 
        /// 当为 true 时, 不筛选被软删除的实体, 此场景不常用, 有级联软删除的业务会使用此机制.</para>
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <returns></returns>
        public static async Task<List<TTreeEntity>> GetSortableEntityTreeListAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false) where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity where TKey: struct
        {
            // 使用基本方法的获取树型节点：
            var treeList = await GetTreeListAsync<TTreeEntity, TKey>(iSelect, parentId, maxLevel, getSoftDeletedEntries);
            // 对树型节点进行 DisplayOrder 排序：
            treeList.SortTreeEntityList<TTreeEntity, TKey>();
            // The list is sorted in place by SortTreeEntityList, which applies DisplayOrder on top
            // of the hierarchy that the CTE query built.
            return treeList;
            
        }

        /// <summary>
        /// 获取 <see cref="ISortableEntity"/> 类型以 <see cref="ISortableEntity.DisplayOrder"/> 排序的树的列表
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSortableEntityTreeListAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity => GetSortableEntityTreeListAsync<TTreeEntity, long>(iSelect, parentId, maxLevel, getSoftDeletedEntries);

        /// <summary>
        /// 获取 <see cref="ISortableEntity"/> 类型以 <see cref="ISortableEntity.DisplayOrder"/> 排序的树的列表
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <param name="idCaseSensitive">id 是否区分大小写</param>
        /// <returns></returns>
        public static async Task<List<TTreeEntity>> GetSortableEntityTreeListAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true) where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
        {
            // 使用基本方法的获取树型节点：
            var treeList = await GetTreeListAsync<TTreeEntity>(iSelect, parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
            // 对树型节点进行 DisplayOrder 排序：
            treeList.SortTreeEntityList(idCaseSensitive);
            // idCaseSensitive is passed on to the sort as well, so that parent and child Ids are
            // matched the same way the query matched the start node.
            return treeList;

        }

        /// <summary>
        /// 通过CTE获取扩展 <see cref="ISortableEntity"/> 类型以 <see cref="ISortableEntity.DisplayOrder"/> 
        /// 排序的临时副本模拟树的列表, 该副本以 <see cref="EntityCTEResult{TEntity}.Entity"/> （不是完整树的直接节点）进行了真正的临时副本模拟树
        /// 的创建以及临时逻辑父子元素关系的建立（通过 <see cref="EntityCTEResult{TEntity}.Entity"/> 类型的子元素（查询到的子元素也是临时的 <see cref="EntityCTEResult{TEntity}.Entity"/>）
        /// 填充到 <see cref="EntityCTEResult{TEntity}.Entity"/> 类的集合 <see cref="EntityCTEResult{TEntity}.Children"/> 中）。由于模拟的原因: 实际返回的<see cref="EntityCTEResult{TEntity}"/> 副本可能不只一个啊（在仅一个最顶级节点的情况下）.
        /// (该副本树可以指定节点开始, 并可以指定正向小于等于(但不包含)节点最大层数. 当 <paramref name="parentId"/> 为 null时, 
        /// 会查找树的最顶级结果节点(这意味着该获取的列表会去除 ParentId 的值可以等于自己的当前菜单Id, 及无 ParentId 的值的树型节点, 即: 该列表可能包含最顶级的节点). 当 <paramref name="maxLevel"/> 为 null 时, 
        /// 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点. 注意: 自动筛选软删除, 为 false 时, 级联查询仍然可以查询到其下级软删除的所有实体(因为该表tree可能存储着未软删除的实体, 以及 siblings 节点等); 
        /// 当为 true 时, 不筛选被软删除的实体.
        /// <b>注意：模拟CTE的方法有性能问题, 建议模拟CTE的方法仅用于测试：你可以通过相应的对比测试比较。<see cref="GetTreeListAsync"/>能获取CTE时应该使用 <see cref="GetTreeListAsync"/> 方法。以上两个方法基于的 ITreeEntity的 TKey 一定要相同, 只能选择一个方法。</b>
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <returns></returns>
        public static async Task<List<TTreeEntity>> GetSortableEntitySimulateTreeListAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false) where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity where TKey: struct
        {
            // 使用基本方法的获取树型节点：
            var treeList = await GetSortableEntityTreeListAsync<TTreeEntity, TKey>(iSelect, parentId, maxLevel, getSoftDeletedEntries);
            // 在本方法中由调用方法获取的树，模拟 CTE 临时列表（模拟出一个临时树）：
            var simulateList = new List<TTreeEntity>();
            // The already sorted tree is copied into a new flat list, depth first, and each node's
            // Childs is cleared on the way.
            _appendAllNodesTo<TTreeEntity, TKey>(treeList, simulateList);
            // If nothing matched, treeList is empty and the caller gets an empty list, not null.
            return simulateList;
        }

        /// <summary>
        /// 通过模拟 CTE 获取 <see cref="ISortableEntity"/> 类型以 <see cref="ISortableEntity.DisplayOrder"/> 排序的树的模拟的副本父子节点临时连接关系列表
        /// (该树可以指定节点开始, 并可以指定正向小于等于(但不包含)节点最大层数. 当 <paramref name="parentId"/> 为 null时, 
        /// 会查找树的最顶级结果节点(这意味着该获取的列表会去除 ParentId 的值可以等于自己的当前菜单Id, 及无 ParentId 的值的树型节点, 即: 该列表可能包含最顶级的节点). 当 <paramref name="maxLevel"/> 为 null 时, 
        /// 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点. 注意: 自动筛选软删除, 为 false 时, 级联查询仍然可以查询到其下级软删除的所有实体(因为该表tree可能存储着未软删除的实体, 以及 siblings 节点等); 
        /// 当为 true 时, 不筛选被软删除的实体.
        /// <b>注意：模拟CTE的方法有性能问题, 建议模拟CTE的方法仅用于测试：你可以通过相应的对比测试比较。<see cref="GetTreeListAsync"/>能获取CTE时应该使用
        ///  <see cref="GetTreeListAsync"/> 方法。以上两个方法基于的 ITreeEntity的 TKey 一定要相同, 只能选择一个方法。</b>
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSortableEntitySimulateTreeListAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity => GetSortableEntitySimulateTreeListAsync<TTreeEntity, long>(iSelect, parentId, maxLevel, getSoftDeletedEntries);

        /// <summary>
        /// 通过模拟 CTE 获取 <see cref="ISortableEntity"/> 类型以 <see cref="ISortableEntity.DisplayOrder"/> 排序的树的模拟的副本父子节点临时连接关系列表
        /// (该树可以指定节点开始, 并可以指定正向小于等于(但不包含)节点最大层数. 当 <paramref name="parentId"/> 为 null时, 
        /// 会查找树的最顶级结果节点(这意味着该获取的列表会去除 ParentId 的值可以等于自己的当前菜单Id, 及无 ParentId 的值的树型节点, 即: 该列表可能包含最顶级的节点). 当 <paramref name="maxLevel"/> 为 null 时, 
        /// 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点. 注意: 自动筛选软删除, 为 false 时, 级联查询仍然可以查询到其下级软删除的所有实体(因为该表tree可能存储着未软删除的实体, 以及 siblings 节点等); 
        /// 当为 true 时, 不筛选被软删除的实体.
        /// <b>注意：模拟CTE的方法有性能问题, 建议模拟CTE的方法仅用于测试：你可以通过相应的对比测试比较。<see cref="GetTreeListAsync"/>能获取CTE时应该使用
        ///  <see cref="GetTreeListAsync"/> 方法。以上两个方法基于的 ITreeEntity的 TKey 一定要相同, 只能选择一个方法。</b>
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <param name="idCaseSensitive">id 是否区分大小写</param>
        /// <returns></returns>
        public static async Task<List<TTreeEntity>> GetSortableEntitySimulateTreeListAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true) where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
        {
            // 使用基本方法的获取树型节点：
            var treeList = await GetSortableEntityTreeListAsync<TTreeEntity>(iSelect, parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
            // 在本方法中由调用方法获取的树，模拟 CTE 临时列表（模拟出一个临时树）：
            var simulateList = new List<TTreeEntity>();
            // Same copying as the TKey overload, through the string-key form of the helper.
            _appendAllNodesTo(treeList, simulateList);
            return simulateList;
        }

        /// <summary>
        /// 获取主键为 long 的树的模拟的副本父子节点临时连接关系列表, 返回<see cref="EntityCTEResult{TEntity}"/>类型的列表.
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <returns></returns>
        public static Task<List<EntityCTEResult<TTreeEntity>>> GetSimulateTreeListWithCTEResultAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity> => GetSimulateTreeListWithCTEResultAsync<TTreeEntity, long>(iSelect, parentId, maxLevel, getSoftDeletedEntries);

        /// <summary>
        /// 获取树的模拟的副本父子节点临时连接关系列表, 返回<see cref="EntityCTEResult{TEntity}"/>类型的列表.
        /// </summary>
        public static Task<List<EntityCTEResult<TTreeEntity>>> GetSimulateTreeListWithCTEResultAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity> where TKey : struct
            => GetEntityHierarchyAsync<TTreeEntity, TKey>(iSelect, parentId: parentId, getSoftDeletedEntries: getSoftDeletedEntries, maxLevel: maxLevel);

        /// <summary>
        /// 获取主键为 string 的树的模拟的副本父子节点临时连接关系列表, 返回<see cref="EntityCTEResult{TEntity}"/>类型的列表.
        /// </summary>
        public static Task<List<EntityCTEResult<TTreeEntity>>> GetSimulateTreeListWithCTEResultAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
            => GetDownwardCTEResultAsync(iSelect, parentId, idCaseSensitive, getSoftDeletedEntries, maxLevel);

        /// <summary>
        /// 通过 CTE 获取 <see cref="ISortableEntity"/> 类型以 <see cref="ISortableEntity.DisplayOrder"/> 排序的
        ///  树的模拟的副本父子节点临时连接关系列表并对父节点树的每层、子节点树的每层(dfs层)生成它们@的值@：<see cref="EntityCTEResult{TEntity}.CTELevel"/>, 
        /// 返回<see cref="EntityCTEResult{TEntity}"/>类型的列表(该树可以指定节点开始, 并可以指定正向小于等于(但不包含)节点最大层数. 当 <paramref name="parentId"/> 为 null时, 
        /// 会查找树的最顶级结果节点(这意味着该获取的列表会去除 ParentId 的值可以等于自己的当前菜单Id, 及无 ParentId 的值的树型节点, 即: 该列表可能包含最顶级的节点). 当 <paramref name="maxLevel"/> 为 null 时, 
        /// 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点. 注意: 自动筛选软删除, 为 false 时, 级联查询仍然可以查询到其下级软删除的所有实体(因为该表tree可能存储着未软删除的实体, 以及 siblings 节点等); 
        /// 当为 true 时, 不筛选被软删除的实体.
        /// <b>注意：模拟CTE的方法有性能问题, 建议模拟CTE的方法仅用于测试：你可以通过相应的对比测试比较。<see cref="GetTreeListAsync"/>能获取CTE时应该使用
        ///  <see cref="GetTreeListAsync"/> 方法。以上两个方法基于的 ITreeEntity的 TKey 一定要相同, 只能选择一个方法。</b>
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <returns></returns>
        public static async Task<List<EntityCTEResult<TTreeEntity>>> GetSortableEntitySimulateTreeListWithCTEResultAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false) where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity where TKey : struct
        {
            // 使用基本方法的获取树型节点：
            var treeList = await GetSortableEntityTreeListAsync<TTreeEntity, TKey>(iSelect, parentId, maxLevel, getSoftDeletedEntries);
            // 在本方法中由调用方法获取的树，模拟 CTE 临时列表（模拟出一个临时树）：
            var simulateList = new List<EntityCTEResult<TTreeEntity>>();
            // The final argument 1 is the level of the roots: the helper fills
            // EntityCTEResult.CTELevel with it and one more for each level below.
            _appendAllNodesTo<TTreeEntity, TKey>(treeList, simulateList, 1);
            return simulateList;
        }

        /// <summary>
        /// 通过 CTE 获取 <see cref="ISortableEntity"/> 类型以 <see cref="ISortableEntity.DisplayOrder"/> 排序的
        ///  树的模拟的副本父子节点临时连接关系列表并对父节点树的每层、子节点树的每层(dfs层)生成它们@的值@：<see cref="EntityCTEResult{TEntity}.CTELevel"/>, 
        /// 返回<see cref="EntityCTEResult{TEntity}"/>类型的列表(该树可以指定节点开始, 并可以指定正向小于等于(但不包含)节点最大层数. 当 <paramref name="parentId"/> 为 null时, 
        /// 会查找树的最顶级结果节点(这意味着该获取的列表会去除 ParentId 的值可以等于自己的当前菜单Id, 及无 ParentId 的值的树型节点, 即: 该列表可能包含最顶级的节点). 当 <paramref name="maxLevel"/> 为 null 时, 
        /// 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点. 注意: 自动筛选软删除, 为 false 时, 级联查询仍然可以查询到其下级软删除的所有实体(因为该表tree可能存储着未软删除的实体, 以及 siblings 节点等); 
        /// 当为 true 时, 不筛选被软删除的实体.
        /// <b>注意：模拟CTE的方法有性能问题, 建议模拟CTE的方法仅用于测试：你可以通过相应的对比测试比较。<see cref="GetTreeListAsync"/>能获取CTE时应该使用
        ///  <see cref="GetTreeListAsync"/> 方法。以上两个方法基于的 ITreeEntity的 TKey 一定要相同, 只能选择一个方法。</b>
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <returns></returns>
        public static Task<List<EntityCTEResult<TTreeEntity>>> GetSortableEntitySimulateTreeListWithCTEResultAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity => GetSortableEntitySimulateTreeListWithCTEResultAsync<TTreeEntity, long>(iSelect, parentId, maxLevel, getSoftDeletedEntries);

        /// <summary>
        /// 通过 CTE 获取 <see cref="ISortableEntity"/> 类型以 <see cref="ISortableEntity.DisplayOrder"/> 排序的
        ///  树的模拟的副本父子节点临时连接关系列表并对父节点树的每层、子节点树的每层(dfs层)生成它们@的值@：<see cref="EntityCTEResult{TEntity}.CTELevel"/>, 
        /// 返回<see cref="EntityCTEResult{TEntity}"/>类型的列表(该树可以指定节点开始, 并可以指定正向小于等于(但不包含)节点最大层数. 当 <paramref name="parentId"/> 为 null时, 
        /// 会查找树的最顶级结果节点(这意味着该获取的列表会去除 ParentId 的值可以等于自己的当前菜单Id, 及无 ParentId 的值的树型节点, 即: 该列表可能包含最顶级的节点). 当 <paramref name="maxLevel"/> 为 null 时, 
        /// 可以获取当前<typeparamref name="TTreeEntity"/>类型的树的所有数据节点. 注意: 自动筛选软删除, 为 false 时, 级联查询仍然可以查询到其下级软删除的所有实体(因为该表tree可能存储着未软删除的实体, 以及 siblings 节点等); 
        /// 当为 true 时, 不筛选被软删除的实体.
        /// <b>注意：模拟CTE的方法有性能问题, 建议模拟CTE的方法仅用于测试：你可以通过相应的对比测试比较。<see cref="GetTreeListAsync"/>能获取CTE时应该使用
        ///  <see cref="GetTreeListAsync"/> 方法。以上两个方法基于的 ITreeEntity的 TKey 一定要相同, 只能选择一个方法。</b>
        /// </summary>
        /// <typeparam name="TTreeEntity">树型实体</typeparam>
        /// <param name="parentId">查询的实体树的起始主键Id. 留空(<see langword="null"/>)时查询以当前类型TTreeEntity的实体为根的整个树。注意: 留空时返回的是查询类型的树的真正起始主键Id：和类型<typeparamref name="TTreeEntity"/>的定义是不一样的。请参阅该方法上面的文档注释.</param>
        /// <param name="maxLevel">获取树的最大层数范围(为 null 或小于等于 0 时查询树全部数据)</param>
        /// <param name="getSoftDeletedEntries">自动筛选软删除, false 不包含软删除实体(默认); true 反之(包含软删除实体)</param>
        /// <param name="idCaseSensitive">id 是否区分大小写</param>
        /// <returns></returns>
        public static async Task<List<EntityCTEResult<TTreeEntity>>> GetSortableEntitySimulateTreeListWithCTEResultAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true) where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
        {
            // 使用基本方法的获取树型节点：
            var treeList = await GetSortableEntityTreeListAsync<TTreeEntity>(iSelect, parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
            // 在本方法中由调用方法获取的树，模拟 CTE 临时列表（模拟出一个临时树）：
            var simulateList = new List<EntityCTEResult<TTreeEntity>>();
            // The start value 1 matches the TKey overload, so both key types produce the same
            // CTELevel numbering.
            _appendAllNodesTo(treeList, simulateList, 1);
            return simulateList;
        }

        /// <summary>
        /// 更新 <see cref="ISortableEntity">时更新 <see cref="ISortableEntity.DisplayOrder"/> 属性的扩展方法。</see>
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="iUpdate"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static Task<int> UpdateDisplayOrderAsync<TEntity>(this IUpdate<TEntity> iUpdate, IList<TEntity> list) where TEntity : ISortableEntity
        {
            // Only the DisplayOrder column is written for the rows in list; no other column of
            // those entities is overwritten. The task result is the affected-row count, and an
            // empty list gives 0 affected rows when the statement runs.
            return iUpdate.SetSource(list).UpdateColumns(a => new { a.DisplayOrder }).ExecuteAffrowsAsync();
        }

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时用于获取已有的 TEntity 类型的实体. （<see langword="null"/> 时返回 <see langword="null"/>）.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TEntity GetEntity<TEntity, TKey>(this ISelect<TEntity> iSelect, TKey id) where TEntity : IEntityWithIdKey<TKey>
            => SelectEntity(iSelect, id).First();

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时用于获取已有的 TEntity 类型的实体. （<see langword="null"/> 时返回 <see langword="null"/>）.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TEntity GetEntity<TEntity>(this ISelect<TEntity> iSelect, long id) where TEntity : IEntityWithIdKey<long> 
            => SelectEntity(iSelect, id).First();

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时用于获取已有的 TEntity 类型的实体. （<see langword="null"/> 时返回 <see langword="null"/>）.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="id"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static TEntity GetEntity<TEntity>(this ISelect<TEntity> iSelect, string id, bool idCaseSensitive = true) where TEntity : IEntityWithIdKey<string>
            => SelectEntity(iSelect, id, idCaseSensitive).First();

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时, 判断该类型的实体某个条件是否存在, 条件如：有 <see cref="ISoftDeletionEntity"/> 条件时自动筛选软删除的实体.（未处理时是最初的 <paramref name="id"/> 是否存在）.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool EntityExists<TEntity, TKey>(this ISelect<TEntity> iSelect, TKey id) where TEntity : IEntityWithIdKey<TKey>
        {
            // 默认筛选软删除：
            var iSelectResult = iSelect.WhereDynamic(id);
            // The soft-deletion filter is applied only when TEntity implements
            // ISoftDeletionEntity. The cast inside the lambda is translated to SQL and is never
            // executed in memory, so types without the interface never reach it.
            if (typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TEntity))) iSelectResult = iSelectResult.Where(a => ((ISoftDeletionEntity)a).DeleterId == null);
            // Count() > 0 sends a COUNT query. The long and string overloads instead fetch only
            // the Id of the first row.
            return iSelectResult.Count() > 0;
        }

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时, 判断该类型的实体某个条件是否存在, 条件如：有 <see cref="ISoftDeletionEntity"/> 条件时自动筛选软删除的实体.（未处理时是最初的 <paramref name="id"/> 是否存在）.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool EntityExists<TEntity>(this ISelect<TEntity> iSelect, long id) where TEntity : IEntityWithIdKey<long>
        { 
            // 默认筛选软删除：
            var iSelectResult = iSelect.Where(a => a.Id == id);
            // Soft-deleted rows, where DeleterId is not null, count as not existing here.
            // GetSoftDeletionEntity is the variant that can include them.
            if (typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TEntity))) iSelectResult = iSelectResult.Where(a => ((ISoftDeletionEntity)a).DeleterId == null);
            // The Id is projected as long? so that an empty result gives null instead of 0.
            // Without the cast, a row whose Id is 0 could not be told apart from no row at all.
            return iSelectResult.First(a => (long?)a.Id).HasValue;
        }

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时, 判断该类型的实体某个条件是否存在, 条件如：有 <see cref="ISoftDeletionEntity"/> 条件时自动筛选软删除的实体.（未处理时是最初的 <paramref name="id"/> 是否存在）.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="id"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static bool EntityExists<TEntity>(this ISelect<TEntity> iSelect, string id, bool idCaseSensitive = true) where TEntity : IEntityWithIdKey<string>
        {
            // 默认筛选软删除：
            var iSelectResult = iSelect.SelectById(id, idCaseSensitive);
            // Same conditional soft-deletion filter as the other EntityExists overloads.
            if (typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TEntity))) iSelectResult = iSelectResult.Where(a => ((ISoftDeletionEntity)a).DeleterId == null);
            // First on a string projection returns null when no row matches, so a non-null result
            // means the row exists.
            return iSelectResult.First(a => a.Id) != null;
        }

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时用于获取包含软删除的已有的、符合条件的<see cref="ISoftDeletionEntity"/>类型 TEntity 类型 的实体. （<see langword="null"/> 时返回 <see langword="null"/>）.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="id"></param>
        /// <param name="getSoftDeletedEntry">是否获取软删除的实体（默认 <see langword="false"/>）</param>
        /// <returns></returns>
        public static TEntity GetSoftDeletionEntity<TEntity, TKey>(this ISelect<TEntity> iSelect, TKey id, bool getSoftDeletedEntry = false) where TEntity: IEntityWithIdKey<TKey>, ISoftDeletionEntity
            => SelectSoftDeletionEntity(iSelect, id, getSoftDeletedEntry).First();

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时用于获取包含软删除的已有的、符合条件的<see cref="ISoftDeletionEntity"/>类型 TEntity 类型 的实体. （<see langword="null"/> 时返回 <see langword="null"/>）.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="id"></param>
        /// <param name="getSoftDeletedEntry">是否获取软删除的实体（默认 <see langword="false"/>）</param>
        /// <returns></returns>
        public static TEntity GetSoftDeletionEntity<TEntity>(this ISelect<TEntity> iSelect, long id, bool getSoftDeletedEntry = false) where TEntity : IEntityWithIdKey<long>, ISoftDeletionEntity
            => SelectSoftDeletionEntity(iSelect, id, getSoftDeletedEntry).First();

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时用于获取包含软删除的已有的、符合条件的<see cref="ISoftDeletionEntity"/>类型 TEntity 类型 的实体. （<see langword="null"/> 时返回 <see langword="null"/>）.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="id"></param>
        /// <param name="getSoftDeletedEntry">是否获取软删除的实体（默认 <see langword="false"/>）</param>
        /// <param name="idCaseSensitive">判断 id 时，是否区分大小写</param>
        /// <returns></returns>
        public static TEntity GetSoftDeletionEntity<TEntity>(this ISelect<TEntity> iSelect, string id, bool idCaseSensitive = true, bool getSoftDeletedEntry = false) where TEntity : IEntityWithIdKey<string>, ISoftDeletionEntity
            => SelectSoftDeletionEntity(iSelect, id, idCaseSensitive, getSoftDeletedEntry).First();

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时用于获取已有的 TEntity 类型的树型(<see cref="ITreeEntity{TKey, TTreeEntity}"/>) 节点的直接孩子树节点.
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetDirectChildren<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect, TKey? parentId) where TTreeEntity : IEntity, ITreeEntity<TKey, TTreeEntity> where TKey: struct
            => SelectDirectChildren(iSelect, parentId).ToList();

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时用于获取已有的 TEntity 类型的树型(<see cref="ITreeEntity{long, TTreeEntity}"/>) 节点的直接孩子树节点.
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetDirectChildren<TTreeEntity>(this ISelect<TTreeEntity> iSelect, long? parentId) where TTreeEntity : IEntity, ITreeEntity<long, TTreeEntity> 
            => SelectDirectChildren(iSelect, parentId).ToList();

        /// <summary>
        /// 当已经获取了 iSelect 主类型 TEntity 时用于获取已有的 TEntity 类型的树型(<see cref="ITreeEntity{string, TTreeEntity}"/>) 节点的直接孩子树节点.
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="iSelect"></param>
        /// <param name="parentId"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetDirectChildren<TTreeEntity>(this ISelect<TTreeEntity> iSelect, string parentId, bool idCaseSensitive = true) where TTreeEntity : IEntity, ITreeEntity<TTreeEntity>
            => SelectDirectChildren(iSelect, parentId, idCaseSensitive).ToList();
    }
}
