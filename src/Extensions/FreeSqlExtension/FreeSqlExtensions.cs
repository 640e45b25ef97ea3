using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FreeSql;
using LorvoVio.Utils;
using LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension;

namespace LorvoVio.EntityBase.Extensions.FreeSqlExtension
{
    /// <summary>
    /// Every member here opens a fresh query with fsql.Select and hands it to the ISelect extension
    /// of the same name, so each call starts from an unfiltered builder and nothing is shared
    /// between calls. The long and string overloads exist because C# cannot infer TEntity from the
    /// arguments, and once one type argument is written all must be. They let a caller write
    /// SelectEntity&lt;User&gt;(5) instead of SelectEntity&lt;User, long&gt;(5).
    /// </summary>
    public static class FreeSqlExtensions
    {
        /// <summary>
        /// 查询指定Id的 <typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity">实体类型</typeparam>
        /// <typeparam name="TKey">实体Id的类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="id">要查询实体的Id</param>
        /// <returns></returns>
        public static ISelect<TEntity> SelectEntity<TEntity, TKey>(this IFreeSql fsql, TKey id)
            where TEntity : class, IEntityWithIdKey<TKey>
        {
            // Returns the query unexecuted, so the caller can add Where, Include or paging before
            // it reaches the database.
            return fsql.Select<TEntity>().SelectEntity(id);
        }
        /// <summary>
        /// 查询指定Id（Int64 类型） 的<typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity">实体类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="id">要查询实体的Id</param>
        /// <returns></returns>
        public static ISelect<TEntity> SelectEntity<TEntity>(this IFreeSql fsql, long id)
            where TEntity : class, IEntityWithIdKey<long>
        {
            // An int literal argument converts implicitly to long, so SelectEntity<T>(5) binds
            // here instead of needing the two-parameter generic form.
            return fsql.Select<TEntity>().SelectEntity(id);
        }
        /// <summary>
        /// 查询指定Id（字符串类型，可选择是否开启区分大小写） 的<typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id">要查询实体的Id</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static ISelect<TEntity> SelectEntity<TEntity>(this IFreeSql fsql, string id, bool idCaseSensitive = true)
            where TEntity : class, IEntityWithIdKey<string>
        {
            // idCaseSensitive defaults to true, so a caller who omits it gets exact matching. Pass
            // false to get case-insensitive matching, with the behaviour left to the ISelect
            // overload.
            return fsql.Select<TEntity>().SelectEntity(id, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定 Id 的<typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity">实体类型</typeparam>
        /// <typeparam name="TKey">实体Id类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="id">要查询实体的Id</param>
        /// <param name="getSoftDeletedEntry">true：查询未删除内容</param>
        /// <returns></returns>
        public static ISelect<TEntity> SelectSoftDeletionEntity<TEntity, TKey>(this IFreeSql fsql, TKey id, bool getSoftDeletedEntry = false)
            where TEntity : class, IEntityWithIdKey<TKey>, ISoftDeletionEntity
        {
            // The soft-deletion flag is passed straight through. What true or false selects is
            // decided by the ISelect overload, not here.
            return fsql.Select<TEntity>().SelectSoftDeletionEntity(id, getSoftDeletedEntry);
        }
        /// <summary>
        /// 查询指定Id（Int64 类型） 的 <typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id">要查询实体的Id</param>
        /// <param name="getSoftDeletedEntry">true：查询未删除内容</param>
        /// <returns></returns>
        public static ISelect<TEntity> SelectSoftDeletionEntity<TEntity>(this IFreeSql fsql, long id, bool getSoftDeletedEntry = false)
            where TEntity : class, IEntityWithIdKey<long>, ISoftDeletionEntity
        {
            // Same as the generic form with TKey fixed to long, so the caller names only the
            // entity type.
            return fsql.Select<TEntity>().SelectSoftDeletionEntity(id, getSoftDeletedEntry);
        }
        /// <summary>
        /// 查询指定Id（字符串类型，可选择是否开启区分大小写） 的 <typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id">要查询实体的Id</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <param name="getSoftDeletedEntry">true：查询未删除内容</param>
        /// <returns></returns>
        public static ISelect<TEntity> SelectSoftDeletionEntity<TEntity>(this IFreeSql fsql, string id, bool idCaseSensitive = true, bool getSoftDeletedEntry = false)
            where TEntity : class, IEntityWithIdKey<string>, ISoftDeletionEntity
        {
            // The parameter order here is id, idCaseSensitive, then getSoftDeletedEntry. A caller
            // passing one bool positionally sets case sensitivity, not the deletion flag.
            return fsql.Select<TEntity>().SelectSoftDeletionEntity(id, idCaseSensitive, getSoftDeletedEntry);
        }

        /// <summary>
        /// 查询 未被软删除 的 <typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity">实体类型</typeparam>
        /// <param name="fsql"></param>
        /// <returns></returns>
        public static ISelect<TEntity> SelectNonDelEntities<TEntity>(this IFreeSql fsql)
            where TEntity : class, ISoftDeletionEntity
        {
            // There is no id parameter, so this filters the whole table. Callers normally narrow
            // it further before executing.
            return fsql.Select<TEntity>().SelectNonDelEntities();
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的直属（非递归的）子级<typeparamref name="TTreeEntity"/>
        /// </summary>
        /// <typeparam name="TTreeEntity">实体类型</typeparam>
        /// <typeparam name="TKey">实体Id类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectDirectChildren<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // parentId is a nullable struct, so null can be passed. How null is turned into a
            // condition (for example root rows) is left to the ISelect overload.
            return fsql.Select<TTreeEntity>().SelectDirectChildren(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的直属（非递归的）子级<typeparamref name="TTreeEntity"/>
        /// </summary>
        /// <typeparam name="TTreeEntity">实体类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectDirectChildren<TTreeEntity>(this IFreeSql fsql, long? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<long, TTreeEntity>
        {
            // The long? overload lets the caller omit TKey; a null parentId is forwarded
            // unchanged.
            return fsql.Select<TTreeEntity>().SelectDirectChildren(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的直属（非递归的）子级<typeparamref name="TTreeEntity"/>
        /// </summary>
        /// <typeparam name="TTreeEntity">实体类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id，可区分大小写</param>
        /// <param name="idCaseSensitive">Id 是否区分大小写</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectDirectChildren<TTreeEntity>(this IFreeSql fsql, string parentId, bool idCaseSensitive = true)
            where TTreeEntity : class, IEntity, ITreeEntity<TTreeEntity>
        {
            // The string overload constrains TTreeEntity to the single-parameter ITreeEntity form,
            // unlike the struct overloads. A null parentId is forwarded unchanged.
            return fsql.Select<TTreeEntity>().SelectDirectChildren(parentId, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的非软删除直属（非递归的）子级 <typeparamref name="TTreeEntity"/>
        /// </summary>
        /// <typeparam name="TTreeEntity">实体类型</typeparam>
        /// <typeparam name="TKey">实体Id类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectNonDelDirectChildren<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<TKey, TTreeEntity>, ISoftDeletionEntity
            where TKey : struct
        {
            // This combines the direct-children filter with the soft-deletion constraint.
            // TTreeEntity must implement ISoftDeletionEntity for this to compile.
            return fsql.Select<TTreeEntity>().SelectNonDelDirectChildren(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的非软删除的直属（非递归的）子级 <typeparamref name="TTreeEntity"/>
        /// </summary>
        /// <typeparam name="TTreeEntity">实体类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectNonDelDirectChildren<TTreeEntity>(this IFreeSql fsql, long? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<long, TTreeEntity>, ISoftDeletionEntity
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().SelectNonDelDirectChildren(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的非软删除直属（非递归的）子级 <typeparamref name="TTreeEntity"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id，可区分大小写</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectNonDelDirectChildren<TTreeEntity>(this IFreeSql fsql, string parentId, bool idCaseSensitive = true)
            where TTreeEntity : class, IEntity, ITreeEntity<TTreeEntity>, ISoftDeletionEntity
        {
            // Case sensitivity defaults to true, like the other string-keyed members.
            return fsql.Select<TTreeEntity>().SelectNonDelDirectChildren(parentId, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身 <typeparamref name="TTreeEntity"/>
        /// </summary>
        /// <typeparam name="TTreeEntity">实体类型</typeparam>
        /// <typeparam name="TKey">实体Id类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursive<TTreeEntity, TKey>(this IFreeSql fsql, TKey parentId, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Unlike the direct-children methods, parentId is a non-nullable TKey here, so a
            // starting row must be named. A null maxLevel is forwarded as is, and any depth limit
            // is applied by the ISelect overload.
            return fsql.Select<TTreeEntity>().SelectSelfAndChildrenRecursive(parentId, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身 <typeparamref name="TTreeEntity"/>
        /// </summary>
        /// <typeparam name="TTreeEntity">实体类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursive<TTreeEntity>(this IFreeSql fsql, long parentId, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // A long parentId, not long?, so there is no "start from all roots" form of this call.
            return fsql.Select<TTreeEntity>().SelectSelfAndChildrenRecursive(parentId, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身 <typeparamref name="TTreeEntity"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id，可区分大小写</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursive<TTreeEntity>(this IFreeSql fsql, string parentId, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // The string parentId has no non-null guarantee from the type. It is forwarded
            // unchanged together with the case flag.
            return fsql.Select<TTreeEntity>().SelectSelfAndChildrenRecursive(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身 <typeparamref name="TTreeEntity"/>，相对路径以 <paramref name="pathSeparator"/> 分隔
        /// </summary>
        /// <typeparam name="TTreeEntity">实体类型</typeparam>
        /// <typeparam name="TKey">实体Id类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="pathSeparator">路径分隔符</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursiveWithNamePath<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId, string pathSeparator = "/"
            , int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntityWithNamePath<TKey, TTreeEntity>
            where TKey : struct
        {
            // This takes TKey? although the plain recursive query takes TKey, so null is accepted
            // here. The pathSeparator default "/" is what callers get when they omit it.
            return fsql.Select<TTreeEntity>().SelectSelfAndChildrenRecursiveWithNamePath(parentId, pathSeparator, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身 <typeparamref name="TTreeEntity"/>，相对路径以 <paramref name="pathSeparator"/> 分隔
        /// </summary>
        /// <typeparam name="TTreeEntity">实体类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="pathSeparator">路径分隔符</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursiveWithNamePath<TTreeEntity>(this IFreeSql fsql, long? parentId, string pathSeparator = "/"
            , int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntityWithNamePath<long, TTreeEntity>
        {
            // Same as the generic name-path form with TKey fixed to long. Unlike the
            // List-returning variants it has no noRootNameInNamePath parameter.
            return fsql.Select<TTreeEntity>().SelectSelfAndChildrenRecursiveWithNamePath(parentId, pathSeparator, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身 <typeparamref name="TTreeEntity"/>，相对路径以 <paramref name="pathSeparator"/> 分隔
        /// </summary>
        /// <typeparam name="TTreeEntity">实体类型</typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id，可区分大小写</param>
        /// <param name="pathSeparator">路径分隔符</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static ISelect<TTreeEntity> SelectSelfAndChildrenRecursiveWithNamePath<TTreeEntity>(this IFreeSql fsql, string parentId, string pathSeparator = "/"
            , int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntityWithNamePath<TTreeEntity>
        {
            // Parameter order is pathSeparator, maxLevel, getSoftDeletedEntries, idCaseSensitive.
            // Positional bools bind in that order.
            return fsql.Select<TTreeEntity>().SelectSelfAndChildrenRecursiveWithNamePath(parentId, pathSeparator, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        /// <summary>
        /// 查询 指定<paramref name="id"/>的<typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Task<TEntity> GetEntityAsync<TEntity, TKey>(this IFreeSql fsql, TKey id)
            where TEntity : class, IEntityWithIdKey<TKey>
        {
            // Returns the Task without awaiting it, so exceptions from building the query come
            // back through the Task. The query runs against the database when the Task runs.
            return fsql.Select<TEntity>().GetEntityAsync(id);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（Int64 类型）的 <typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Task<TEntity> GetEntityAsync<TEntity>(this IFreeSql fsql, long id)
            where TEntity : class, IEntityWithIdKey<long>
        {
            // The long overload lets callers write GetEntityAsync<T>(id) without naming TKey.
            return fsql.Select<TEntity>().GetEntityAsync(id);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（字符串类型，可选择区分大小写）的 <typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static Task<TEntity> GetEntityAsync<TEntity>(this IFreeSql fsql, string id, bool idCaseSensitive = true)
            where TEntity : class, IEntityWithIdKey<string>
        {
            // The string id is matched case-sensitively unless idCaseSensitive is false.
            return fsql.Select<TEntity>().GetEntityAsync(id, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="id"/>的实体是否存在
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Task<bool> EntityExistsAsync<TEntity, TKey>(this IFreeSql fsql, TKey id)
            where TEntity : class, IEntityWithIdKey<TKey>
        {
            // Only a bool comes back, so a caller that needs the row should use GetEntityAsync
            // rather than call both.
            return fsql.Select<TEntity>().EntityExistsAsync(id);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（Int64 类型）的实体是否存在
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Task<bool> EntityExistsAsync<TEntity>(this IFreeSql fsql, long id)
            where TEntity : class, IEntityWithIdKey<long>
        {
            // Same as the generic existence check with TKey fixed to long.
            return fsql.Select<TEntity>().EntityExistsAsync(id);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（字符串类型，可选择区分大小写）的实体是否存在
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static Task<bool> EntityExistsAsync<TEntity>(this IFreeSql fsql, string id, bool idCaseSensitive = true)
            where TEntity : class, IEntityWithIdKey<string>
        {
            // The case flag applies to the existence test the same way it applies to
            // GetEntityAsync.
            return fsql.Select<TEntity>().EntityExistsAsync(id, idCaseSensitive);
        }

        /// <summary>
        /// 查询 指定<paramref name="id"/>的<typeparamref name="TEntity"/>, 可先查询软删除的数据，没有才查询非软删除的数据
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <param name="getSoftDeletedEntry">true：查询未删除的</param>
        /// <returns></returns>
        public static Task<TEntity> GetSoftDeletionEntityAsync<TEntity, TKey>(this IFreeSql fsql, TKey id, bool getSoftDeletedEntry = false)
            where TEntity : class, IEntityWithIdKey<TKey>, ISoftDeletionEntity
        {
            // getSoftDeletedEntry is forwarded unchanged. Any order of lookups across deleted and
            // non-deleted rows happens in the ISelect overload.
            return fsql.Select<TEntity>().GetSoftDeletionEntityAsync(id, getSoftDeletedEntry);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（Int64 类型）的<typeparamref name="TEntity"/>, 可先查询软删除的数据，没有才查询非软删除的数据
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <param name="getSoftDeletedEntry">true：查询未删除的</param>
        /// <returns></returns>
        public static Task<TEntity> GetSoftDeletionEntityAsync<TEntity>(this IFreeSql fsql, long id, bool getSoftDeletedEntry = false)
            where TEntity : class, IEntityWithIdKey<long>, ISoftDeletionEntity
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TEntity>().GetSoftDeletionEntityAsync(id, getSoftDeletedEntry);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（字符串类型，可选择区分大小写）的<typeparamref name="TEntity"/>, 可先查询软删除的数据，没有才查询非软删除的数据
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <param name="getSoftDeletedEntry">true：查询未删除的</param>
        /// <returns></returns>
        public static Task<TEntity> GetSoftDeletionEntityAsync<TEntity>(this IFreeSql fsql, string id, bool idCaseSensitive = true, bool getSoftDeletedEntry = false)
            where TEntity : class, IEntityWithIdKey<string>, ISoftDeletionEntity
        {
            // The argument order is id, idCaseSensitive, getSoftDeletedEntry, matching
            // SelectSoftDeletionEntity.
            return fsql.Select<TEntity>().GetSoftDeletionEntityAsync(id, idCaseSensitive, getSoftDeletedEntry);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的直属（非递归的）子级 <typeparamref name="TTreeEntity"/> ，返回类型为 <see cref="List{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetDirectChildrenAsync<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Materializes the direct-children query into a List. A null parentId is forwarded
            // unchanged.
            return fsql.Select<TTreeEntity>().GetDirectChildrenAsync(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的直属（非递归的）子级<typeparamref name="TTreeEntity"/> ，返回类型为 <see cref="List{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetDirectChildrenAsync<TTreeEntity>(this IFreeSql fsql, long? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetDirectChildrenAsync(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>（字符串类型，可选择区分大小写）的直属（非递归的）子级<typeparamref name="TTreeEntity"/> ，返回类型为 <see cref="List{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetDirectChildrenAsync<TTreeEntity>(this IFreeSql fsql, string parentId, bool idCaseSensitive = true)
            where TTreeEntity : class, IEntity, ITreeEntity<TTreeEntity>
        {
            // This async form returns List, while the blocking GetDirectChildren returns IList.
            return fsql.Select<TTreeEntity>().GetDirectChildrenAsync(parentId, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的非软删除直属（非递归的）子级<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="List{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetNonDelDirectChildrenAsync<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<TKey, TTreeEntity>, ISoftDeletionEntity
            where TKey : struct
        {
            // Soft-deletion filtered children, materialized. The entity must implement
            // ISoftDeletionEntity.
            return fsql.Select<TTreeEntity>().GetNonDelDirectChildrenAsync(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的非软删除的直属（非递归的）子级<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="List{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetNonDelDirectChildrenAsync<TTreeEntity>(this IFreeSql fsql, long? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<long, TTreeEntity>, ISoftDeletionEntity
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetNonDelDirectChildrenAsync(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的非软删除的直属（非递归的）子级<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="List{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetNonDelDirectChildrenAsync<TTreeEntity>(this IFreeSql fsql, string parentId, bool idCaseSensitive = true)
            where TTreeEntity : class, IEntity, ITreeEntity<TTreeEntity>, ISoftDeletionEntity
        {
            // The case flag defaults to true.
            return fsql.Select<TTreeEntity>().GetNonDelDirectChildrenAsync(parentId, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="List{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveAsync<TTreeEntity, TKey>(this IFreeSql fsql, TKey parentId, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // parentId is non-nullable, consistent with SelectSelfAndChildrenRecursive. The result
            // includes the starting row as well as descendants.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursiveAsync(parentId, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="List{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveAsync<TTreeEntity>(this IFreeSql fsql, long parentId, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursiveAsync(parentId, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>（字符串类型，可选择区分大小写）的下级（递归的）和自身<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="List{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveAsync<TTreeEntity>(this IFreeSql fsql, string parentId, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // Parameter order is parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursiveAsync(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身（父级）<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="List{T}"/>，且相对路径以 <paramref name="pathSeparator"/> 分隔
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="pathSeparator">相对路径的分隔符</param>
        /// <param name="noRootNameInNamePath">NamePath 是否去除根节点的名称</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveWithNamePathAsync<TTreeEntity, TKey>(
            this IFreeSql fsql, TKey? parentId, string pathSeparator = "/", bool noRootNameInNamePath = false, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntityWithNamePath<TKey, TTreeEntity>
            where TKey : struct
        {
            // Adds noRootNameInNamePath, which the Select form does not take, because the path
            // text is only built once rows are materialized. It is placed before maxLevel in the
            // parameter list.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursiveWithNamePathAsync(parentId, pathSeparator, noRootNameInNamePath, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身（父级）<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="List{T}"/>，且相对路径以 <paramref name="pathSeparator"/> 分隔
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="pathSeparator">相对路径的分隔符</param>
        /// <param name="noRootNameInNamePath">NamePath 是否去除根节点的名称</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveWithNamePathAsync<TTreeEntity>(
            this IFreeSql fsql, long? parentId, string pathSeparator = "/", bool noRootNameInNamePath = false, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntityWithNamePath<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursiveWithNamePathAsync(parentId, pathSeparator, noRootNameInNamePath, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>（字符串类型，可选择区分大小写）的下级（递归的）和自身（父级）<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="List{T}"/>，且相对路径以 <paramref name="pathSeparator"/> 分隔
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="pathSeparator">相对路径的分隔符</param>
        /// <param name="noRootNameInNamePath">NamePath 是否去除根节点的名称</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSelfAndChildrenRecursiveWithNamePathAsync<TTreeEntity>(
            this IFreeSql fsql, string parentId, string pathSeparator = "/", bool noRootNameInNamePath = false, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntityWithNamePath<TTreeEntity>
        {
            // Six parameters follow fsql. Named arguments avoid mixing up the three bools.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursiveWithNamePathAsync(parentId, pathSeparator, noRootNameInNamePath, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #region With CTE [EntityTreeExtensions.cs]

        #region 获取树形结构列表

        /// <summary>
        /// 获取以<paramref name="parentId"/>为顶级的树形结构列表(使用WITH AS 表达式递归查询实现)。不涉及多租户。
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">查询的数据对应的最大层级。<br>为了防止递归查询出现进入死循环等事故，查询树形结构建议填写此参数。</br></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetTreeListAsync<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // parentId defaults to null here, so GetTreeListAsync<T, K>() can be called with no
            // arguments. This uses the WITH AS form, so the database must support recursive common
            // table expressions.
            return fsql.Select<TTreeEntity>().GetTreeListAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// 获取以<paramref name="parentId"/>为顶级的树形结构列表(使用WITH AS 表达式递归查询实现)。不涉及多租户。
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">查询的数据对应的最大层级。<br>为了防止递归查询出现进入死循环等事故，查询树形结构建议填写此参数。</br></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetTreeListAsync<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // This is the long overload of the CTE tree list. Calling it with no arguments leaves
            // parentId null.
            return fsql.Select<TTreeEntity>().GetTreeListAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// 获取以<paramref name="parentId"/>为顶级的树形结构列表(使用WITH AS 表达式递归查询实现)。不涉及多租户。
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">查询的数据对应的最大层级。<br>为了防止递归查询出现进入死循环等事故，查询树形结构建议填写此参数。</br></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetTreeListAsync<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // A string parentId defaulting to null lets this overload be chosen by
            // GetTreeListAsync<T>() when T has string ids.
            return fsql.Select<TTreeEntity>().GetTreeListAsync(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取树形结构列表

        #region 获取无限级树模拟

        #region TTreeEntity_Id == Int64

        /// <summary>
        /// <inheritdoc cref="GetSimulateTreeListAsync{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSimulateTreeListAsync<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Returns rows for a simulated tree rather than a built one. All arguments are
            // optional.
            return fsql.Select<TTreeEntity>().GetSimulateTreeListAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// <inheritdoc cref="GetSimulateTreeListAsync{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSimulateTreeListAsync<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSimulateTreeListAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        #endregion

        /// <summary>
        /// <inheritdoc cref="GetSimulateTreeListAsync{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSimulateTreeListAsync<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // This is the string-keyed overload named by the inheritdoc references above, so its
            // summary text applies to both.
            return fsql.Select<TTreeEntity>().GetSimulateTreeListAsync(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取无限级树模拟

        #region 获取可排序的实体的树形结构列表

        #region TTreeEntity_Id == Int64

        /// <summary>
        /// <inheritdoc cref="GetSortableEntityTreeListAsync{TTreeEntity}(IFreeSql, long?, int?, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSortableEntityTreeListAsync<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
                    where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity
                    where TKey : struct
        {
            // The extra ISortableEntity constraint is the only difference from GetTreeListAsync.
            // Ordering comes from the ISelect overload.
            return fsql.Select<TTreeEntity>().GetSortableEntityTreeListAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// <inheritdoc cref="GetSortableEntityTreeListAsync{TTreeEntity}(IFreeSql, long?, int?, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSortableEntityTreeListAsync<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
                    where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity
        {
            // This is the overload that the sortable tree inheritdoc references point at.
            return fsql.Select<TTreeEntity>().GetSortableEntityTreeListAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        #endregion

        /// <summary>
        /// <inheritdoc cref="GetSortableEntityTreeListAsync{TTreeEntity}(IFreeSql, long?, int?, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSortableEntityTreeListAsync<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
                    where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
        {
            // The string-keyed sortable tree list. The case flag defaults to true.
            return fsql.Select<TTreeEntity>().GetSortableEntityTreeListAsync(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }
        #endregion 获取可排序的实体的树形结构列表

        #region 获取无限级树模拟(可排序接口版)

        #region TTreeEntity_Id == Int64

        /// <summary>
        /// <inheritdoc cref="GetSortableEntitySimulateTreeListAsync{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSortableEntitySimulateTreeListAsync<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
                    where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity
                    where TKey : struct
        {
            // A sortable simulated tree; the entity must implement ISortableEntity.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeListAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// <inheritdoc cref="GetSortableEntitySimulateTreeListAsync{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSortableEntitySimulateTreeListAsync<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
                    where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeListAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        #endregion

        /// <summary>
        /// 查询可排序的无限级树模拟(可排序接口版)数据
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static Task<List<TTreeEntity>> GetSortableEntitySimulateTreeListAsync<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
                    where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
        {
            // The string-keyed sortable simulated tree referenced by the two overloads above.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeListAsync(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取无限级树模拟(可排序接口版)

        #region 获取无限级树模拟，携带CET表达式查询结果(可排序接口版)

        #region TTreeEntity_Id == Int64

        /// <summary>
        /// <inheritdoc cref="GetSimulateTreeListWithCTEResultAsync{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<EntityCTEResult<TTreeEntity>>> GetSimulateTreeListWithCTEResultAsync<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Returns EntityCTEResult wrappers instead of bare entities, so callers read the
            // entity and the CTE columns from one object.
            return fsql.Select<TTreeEntity>().GetSimulateTreeListWithCTEResultAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// <inheritdoc cref="GetSimulateTreeListWithCTEResultAsync{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<EntityCTEResult<TTreeEntity>>> GetSimulateTreeListWithCTEResultAsync<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSimulateTreeListWithCTEResultAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        #endregion

        /// <summary>
        /// 查询无限级树模拟数据，包含CTE查询结果
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">模拟的树形结构对应的最大层级, 0 代表无限制</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static Task<List<EntityCTEResult<TTreeEntity>>> GetSimulateTreeListWithCTEResultAsync<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // The documented maxLevel value 0 means unlimited, while null is the default. Both are
            // forwarded unchanged.
            return fsql.Select<TTreeEntity>().GetSimulateTreeListWithCTEResultAsync(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取无限级树模拟，携带CET表达式查询结果(可排序接口版)

        #region 获取可排序的实体的无限级树模拟，携带CET表达式查询结果

        #region TTreeEntity_Id == Int64

        /// <summary>
        /// <inheritdoc cref="GetSortableEntitySimulateTreeListWithCTEResultAsync{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<EntityCTEResult<TTreeEntity>>> GetSortableEntitySimulateTreeListWithCTEResultAsync<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity
            where TKey : struct
        {
            // A sortable variant of the CTE-result simulated tree.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeListWithCTEResultAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// <inheritdoc cref="GetSortableEntitySimulateTreeListWithCTEResultAsync{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static Task<List<EntityCTEResult<TTreeEntity>>> GetSortableEntitySimulateTreeListWithCTEResultAsync<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeListWithCTEResultAsync(parentId, maxLevel, getSoftDeletedEntries);
        }

        #endregion

        /// <summary>
        /// 查询可排序的无限级树模拟(可排序接口版)数据，包含CTE查询结果
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">模拟的树形结构对应的最大层级, 0 代表无限制</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static Task<List<EntityCTEResult<TTreeEntity>>> GetSortableEntitySimulateTreeListWithCTEResultAsync<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
        {
            // The string-keyed overload that the sortable CTE-result inheritdoc references point
            // at.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeListWithCTEResultAsync(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取可排序的实体的无限级树模拟(可排序接口版)，携带CET表达式查询结果

        #endregion With CTE [EntityTreeExtensions.cs]

        #region 同步查询

        /// <summary>
        /// 查询 指定<paramref name="id"/>的<typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TEntity GetEntity<TEntity, TKey>(this IFreeSql fsql, TKey id)
            where TEntity : class, IEntityWithIdKey<TKey>
        {
            // The blocking counterpart of GetEntityAsync. It holds the calling thread for the
            // database round trip.
            return fsql.Select<TEntity>().GetEntity(id);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（Int64 类型）的 <typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TEntity GetEntity<TEntity>(this IFreeSql fsql, long id)
            where TEntity : class, IEntityWithIdKey<long>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TEntity>().GetEntity(id);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（字符串类型，可选择区分大小写）的 <typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static TEntity GetEntity<TEntity>(this IFreeSql fsql, string id, bool idCaseSensitive = true)
            where TEntity : class, IEntityWithIdKey<string>
        {
            // The string id is case-sensitive by default.
            return fsql.Select<TEntity>().GetEntity(id, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="id"/>的实体是否存在
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool EntityExists<TEntity, TKey>(this IFreeSql fsql, TKey id)
            where TEntity : class, IEntityWithIdKey<TKey>
        {
            // The blocking existence check.
            return fsql.Select<TEntity>().EntityExists(id);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（Int64 类型）的实体是否存在
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool EntityExists<TEntity>(this IFreeSql fsql, long id)
            where TEntity : class, IEntityWithIdKey<long>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TEntity>().EntityExists(id);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（字符串类型，可选择区分大小写）的实体是否存在
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static bool EntityExists<TEntity>(this IFreeSql fsql, string id, bool idCaseSensitive = true)
            where TEntity : class, IEntityWithIdKey<string>
        {
            // The case flag matches the async form.
            return fsql.Select<TEntity>().EntityExists(id, idCaseSensitive);
        }

        /// <summary>
        /// 查询 指定<paramref name="id"/>的<typeparamref name="TEntity"/>, 可先查询软删除的数据，没有才查询非软删除的数据
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <param name="getSoftDeletedEntry">true：查询未删除的</param>
        /// <returns></returns>
        public static TEntity GetSoftDeletionEntity<TEntity, TKey>(this IFreeSql fsql, TKey id, bool getSoftDeletedEntry = false)
            where TEntity : class, IEntityWithIdKey<TKey>, ISoftDeletionEntity
        {
            // The blocking counterpart of GetSoftDeletionEntityAsync, with the same flag handling.
            return fsql.Select<TEntity>().GetSoftDeletionEntity(id, getSoftDeletedEntry);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（Int64 类型）的<typeparamref name="TEntity"/>, 可先查询软删除的数据，没有才查询非软删除的数据
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <param name="getSoftDeletedEntry">true：查询未删除的</param>
        /// <returns></returns>
        public static TEntity GetSoftDeletionEntity<TEntity>(this IFreeSql fsql, long id, bool getSoftDeletedEntry = false)
            where TEntity : class, IEntityWithIdKey<long>, ISoftDeletionEntity
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TEntity>().GetSoftDeletionEntity(id, getSoftDeletedEntry);
        }
        /// <summary>
        /// 查询指定<paramref name="id"/>（字符串类型，可选择区分大小写）的<typeparamref name="TEntity"/>, 可先查询软删除的数据，没有才查询非软删除的数据
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="id"></param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <param name="getSoftDeletedEntry">true：查询未删除的</param>
        /// <returns></returns>
        public static TEntity GetSoftDeletionEntity<TEntity>(this IFreeSql fsql, string id, bool idCaseSensitive = true, bool getSoftDeletedEntry = false)
            where TEntity : class, IEntityWithIdKey<string>, ISoftDeletionEntity
        {
            // Parameter order is id, idCaseSensitive, getSoftDeletedEntry.
            return fsql.Select<TEntity>().GetSoftDeletionEntity(id, idCaseSensitive, getSoftDeletedEntry);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的直属（非递归的）子级 <typeparamref name="TTreeEntity"/> ，返回类型为 <see cref="IList{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetDirectChildren<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // The blocking form returns IList, while the async form returns List. Callers
            // switching between them may need to adjust declared types.
            return fsql.Select<TTreeEntity>().GetDirectChildren(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的直属（非递归的）子级<typeparamref name="TTreeEntity"/> ，返回类型为 <see cref="IList{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetDirectChildren<TTreeEntity>(this IFreeSql fsql, long? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetDirectChildren(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>（字符串类型，可选择区分大小写）的直属（非递归的）子级<typeparamref name="TTreeEntity"/> ，返回类型为 <see cref="IList{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetDirectChildren<TTreeEntity>(this IFreeSql fsql, string parentId, bool idCaseSensitive = true)
            where TTreeEntity : class, IEntity, ITreeEntity<TTreeEntity>
        {
            // The blocking, string-keyed direct-children query.
            return fsql.Select<TTreeEntity>().GetDirectChildren(parentId, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的非软删除直属（非递归的）子级<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="IList{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetNonDelDirectChildren<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<TKey, TTreeEntity>, ISoftDeletionEntity
            where TKey : struct
        {
            // Blocking, soft-deletion filtered children.
            return fsql.Select<TTreeEntity>().GetNonDelDirectChildren(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的非软删除的直属（非递归的）子级<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="IList{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetNonDelDirectChildren<TTreeEntity>(this IFreeSql fsql, long? parentId)
            where TTreeEntity : class, IEntity, ITreeEntity<long, TTreeEntity>, ISoftDeletionEntity
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetNonDelDirectChildren(parentId);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的非软删除的直属（非递归的）子级<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="IList{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetNonDelDirectChildren<TTreeEntity>(this IFreeSql fsql, string parentId, bool idCaseSensitive = true)
            where TTreeEntity : class, IEntity, ITreeEntity<TTreeEntity>, ISoftDeletionEntity
        {
            // The case flag defaults to true.
            return fsql.Select<TTreeEntity>().GetNonDelDirectChildren(parentId, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="IList{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSelfAndChildrenRecursive<TTreeEntity, TKey>(this IFreeSql fsql, TKey parentId, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // Blocking, recursive from a required parentId.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursive(parentId, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="IList{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSelfAndChildrenRecursive<TTreeEntity>(this IFreeSql fsql, long parentId, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursive(parentId, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>（字符串类型，可选择区分大小写）的下级（递归的）和自身<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="IList{T}"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSelfAndChildrenRecursive<TTreeEntity>(this IFreeSql fsql, string parentId, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // The blocking string-keyed recursive query.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursive(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身（父级）<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="IList{T}"/>，且相对路径以 <paramref name="pathSeparator"/> 分隔
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="pathSeparator">相对路径的分隔符</param>
        /// <param name="noRootNameInNamePath">NamePath 是否去除根节点的名称</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSelfAndChildrenRecursiveWithNamePath<TTreeEntity, TKey>(
            this IFreeSql fsql, TKey? parentId, string pathSeparator = "/", bool noRootNameInNamePath = false, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntityWithNamePath<TKey, TTreeEntity>
            where TKey : struct
        {
            // The blocking name-path query. It takes a nullable parentId, unlike
            // GetSelfAndChildrenRecursive.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursiveWithNamePath(parentId, pathSeparator, noRootNameInNamePath, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>的下级（递归的）和自身（父级）<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="IList{T}"/>，且相对路径以 <paramref name="pathSeparator"/> 分隔
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="pathSeparator">相对路径的分隔符</param>
        /// <param name="noRootNameInNamePath">NamePath 是否去除根节点的名称</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSelfAndChildrenRecursiveWithNamePath<TTreeEntity>(
            this IFreeSql fsql, long? parentId, string pathSeparator = "/", bool noRootNameInNamePath = false, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntityWithNamePath<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursiveWithNamePath(parentId, pathSeparator, noRootNameInNamePath, maxLevel, getSoftDeletedEntries);
        }
        /// <summary>
        /// 查询指定<paramref name="parentId"/>（字符串类型，可选择区分大小写）的下级（递归的）和自身（父级）<typeparamref name="TTreeEntity"/>，返回类型为 <see cref="IList{T}"/>，且相对路径以 <paramref name="pathSeparator"/> 分隔
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId">实体的父级Id</param>
        /// <param name="pathSeparator">相对路径的分隔符</param>
        /// <param name="noRootNameInNamePath">NamePath 是否去除根节点的名称</param>
        /// <param name="maxLevel">最大层级，保证递归的安全性</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSelfAndChildrenRecursiveWithNamePath<TTreeEntity>(
            this IFreeSql fsql, string parentId, string pathSeparator = "/", bool noRootNameInNamePath = false, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntityWithNamePath<TTreeEntity>
        {
            // The bool parameters follow the same order as the async version.
            return fsql.Select<TTreeEntity>().GetSelfAndChildrenRecursiveWithNamePath(parentId, pathSeparator, noRootNameInNamePath, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 同步查询

        #region Without CTE (Common, BFS) [EntityTreeExtensions.cs]

        #region 获取树形结构列表

        /// <summary>
        /// 获取以<paramref name="parentId"/>为顶级的树形结构列表(递归BFS遍历实现)。不涉及多租户。
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">查询的数据对应的最大层级。<br>为了防止递归查询出现进入死循环等事故，查询树形结构建议填写此参数。</br></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetTreeList<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // This uses the blocking form without the CTE: the tree is gathered by repeated
            // breadth-first queries. A maxLevel bounds the depth, which limits the round trips on
            // deep or cyclic data.
            return fsql.Select<TTreeEntity>().GetTreeList(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// 获取以<paramref name="parentId"/>为顶级的树形结构列表(递归BFS遍历实现)。不涉及多租户。
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">查询的数据对应的最大层级。<br>为了防止递归查询出现进入死循环等事故，查询树形结构建议填写此参数。</br></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetTreeList<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetTreeList(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// 获取以<paramref name="parentId"/>为顶级的树形结构列表(递归BFS遍历实现)。不涉及多租户。
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">查询的数据对应的最大层级。<br>为了防止递归查询出现进入死循环等事故，查询树形结构建议填写此参数。</br></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetTreeList<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // The string-keyed breadth-first tree list. A null parentId is the default.
            return fsql.Select<TTreeEntity>().GetTreeList(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取树形结构列表

        #region 获取无限级树模拟(递归BFS版)

        #region TTreeEntity_Id == Int64

        /// <summary>
        /// <inheritdoc cref="GetSimulateTreeList{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSimulateTreeList<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // The blocking simulated tree built by breadth-first traversal.
            return fsql.Select<TTreeEntity>().GetSimulateTreeList(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// <inheritdoc cref="GetSimulateTreeList{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSimulateTreeList<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSimulateTreeList(parentId, maxLevel, getSoftDeletedEntries);
        }
        #endregion

        /// <summary>
        /// 获取无限级树模拟数据
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">模拟的树形结构对应的最大层级, 0 代表无限制</param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSimulateTreeList<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
                    where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // The documented maxLevel value 0 means unlimited; it is forwarded unchanged.
            return fsql.Select<TTreeEntity>().GetSimulateTreeList(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取无限级树模拟(递归BFS版)

        #region 获取可排序的实体的树形结构列表(递归BFS版)

        #region TTreeEntity_Id == Int64

        /// <summary>
        /// <inheritdoc cref="GetSortableEntityTreeList{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSortableEntityTreeList<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
                    where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity
                    where TKey : struct
        {
            // The blocking sortable tree. The entity must implement ISortableEntity.
            return fsql.Select<TTreeEntity>().GetSortableEntityTreeList(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// <inheritdoc cref="GetSortableEntityTreeList{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSortableEntityTreeList<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
                    where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSortableEntityTreeList(parentId, maxLevel, getSoftDeletedEntries);
        }
        #endregion

        /// <summary>
        /// 获取以<paramref name="parentId"/>为顶级的可排序实体的树形结构列表(递归BFS遍历实现)
        /// <br>返回类型为 <see cref="IList{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">查询的数据对应的最大层级。<br>为了防止递归查询出现进入死循环等事故，查询树形结构建议填写此参数。</br></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSortableEntityTreeList<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
                    where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
        {
            // The string-keyed sortable tree referenced by the overloads above.
            return fsql.Select<TTreeEntity>().GetSortableEntityTreeList(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取可排序的实体的树形结构列表(递归BFS版)

        #region 获取可排序的实体的无限级树模拟(递归BFS版)

        #region TTreeEntity_Id == Int64

        /// <summary>
        /// <inheritdoc cref="GetSortableEntitySimulateTreeList{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSortableEntitySimulateTreeList<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
                    where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity
                    where TKey : struct
        {
            // The blocking sortable simulated tree.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeList(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// <inheritdoc cref="GetSortableEntitySimulateTreeList{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSortableEntitySimulateTreeList<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
                    where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeList(parentId, maxLevel, getSoftDeletedEntries);
        }
        #endregion

        /// <summary>
        /// 查询可排序的无限级树模拟(可排序接口版)数据
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">模拟的树形结构对应的最大层级, 0 代表无限制</param>
        /// <param name="getSoftDeletedEntries">true：查询未删除内容</param>
        /// <param name="idCaseSensitive">Id是否区分大小写</param>
        /// <returns></returns>
        public static IList<TTreeEntity> GetSortableEntitySimulateTreeList<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
                    where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
        {
            // The string-keyed overload; the case flag defaults to true.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeList(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取可排序的实体的无限级树模拟(递归BFS版)

        #region 获取无限级树模拟，携带CET表达式查询结果(可排序接口版)(递归BFS版)

        #region TTreeEntity_Id == Int64

        /// <summary>
        /// <inheritdoc cref="GetSimulateTreeListWithCTEResult{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<EntityCTEResult<TTreeEntity>> GetSimulateTreeListWithCTEResult<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
            where TKey : struct
        {
            // The blocking form that still returns EntityCTEResult wrappers, so callers can swap
            // it for the async CTE version without changing the element type.
            return fsql.Select<TTreeEntity>().GetSimulateTreeListWithCTEResult(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// <inheritdoc cref="GetSimulateTreeListWithCTEResult{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<EntityCTEResult<TTreeEntity>> GetSimulateTreeListWithCTEResult<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSimulateTreeListWithCTEResult(parentId, maxLevel, getSoftDeletedEntries);
        }

        #endregion

        /// <summary>
        /// 查询无限级树模拟(可排序接口版)数据，包含CTE查询结果
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">模拟的树形结构对应的最大层级, 0 代表无限制</param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static IList<EntityCTEResult<TTreeEntity>> GetSimulateTreeListWithCTEResult<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
                    where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            // The string-keyed overload named by the inheritdoc references above.
            return fsql.Select<TTreeEntity>().GetSimulateTreeListWithCTEResult(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取无限级树模拟，携带CET表达式查询结果(可排序接口版)(递归BFS版)

        #region 获取可排序的实体的无限级树模拟，携带CET表达式查询结果

        #region TTreeEntity_Id == Int64

        /// <summary>
        /// <inheritdoc cref="GetSortableEntitySimulateTreeListWithCTEResult{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<EntityCTEResult<TTreeEntity>> GetSortableEntitySimulateTreeListWithCTEResult<TTreeEntity, TKey>(this IFreeSql fsql, TKey? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>, ISortableEntity
            where TKey : struct
        {
            // The blocking, sortable form with EntityCTEResult wrappers.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeListWithCTEResult(parentId, maxLevel, getSoftDeletedEntries);
        }

        /// <summary>
        /// <inheritdoc cref="GetSortableEntitySimulateTreeListWithCTEResult{TTreeEntity}(IFreeSql, string, int?, bool, bool)"/>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel"></param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <returns></returns>
        public static IList<EntityCTEResult<TTreeEntity>> GetSortableEntitySimulateTreeListWithCTEResult<TTreeEntity>(this IFreeSql fsql, long? parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false)
            where TTreeEntity : class, ITreeEntity<long, TTreeEntity>, ISortableEntity
        {
            // Same as the generic form with TKey fixed to long.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeListWithCTEResult(parentId, maxLevel, getSoftDeletedEntries);
        }

        #endregion

        /// <summary>
        /// 查询可排序的无限级树模拟数据
        /// <br>返回类型为 <see cref="List{T}"/> </br>
        /// </summary>
        /// <typeparam name="TTreeEntity"></typeparam>
        /// <param name="fsql"></param>
        /// <param name="parentId"></param>
        /// <param name="maxLevel">模拟的树形结构对应的最大层级, 0 代表无限制</param>
        /// <param name="getSoftDeletedEntries"></param>
        /// <param name="idCaseSensitive"></param>
        /// <returns></returns>
        public static IList<EntityCTEResult<TTreeEntity>> GetSortableEntitySimulateTreeListWithCTEResult<TTreeEntity>(this IFreeSql fsql, string parentId = null, int? maxLevel = null, bool getSoftDeletedEntries = false, bool idCaseSensitive = true)
                    where TTreeEntity : class, ITreeEntity<TTreeEntity>, ISortableEntity
        {
            // The string-keyed overload; all arguments are optional.
            return fsql.Select<TTreeEntity>().GetSortableEntitySimulateTreeListWithCTEResult(parentId, maxLevel, getSoftDeletedEntries, idCaseSensitive);
        }

        #endregion 获取可排序的实体的无限级树模拟，携带CET表达式查询结果

        #endregion Without CTE (Common, BFS) [EntityTreeExtensions.cs]
    }
}
