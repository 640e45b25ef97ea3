/*
 * Extension methods on FreeSql ISelect queries that test whether a row with a given id exists, and
 * that read the tree of entities starting at a parent through a recursive CTE. The existence
 * checks filter by id. When the entity type implements ISoftDeletionEntity they also drop rows
 * whose DeleterId is set, then run a count or a one-column fetch. The hierarchy reads narrow the
 * query to the starting rows and expand it into a tree query. They then map each row, together
 * with its CTE level or path column, into the returned list.
 */
using FreeSql;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension
{
    static public partial class FreeSqlTypesExtensions
    {
        /// <summary>
        /// Works for any key type by letting WhereDynamic build the primary-key condition from the
        /// id value.
        /// </summary>
        async static public Task<bool> IfEntityExistsAsync<TEntity, TKey>(this ISelect<TEntity> iSelect, TKey id) where TEntity : IEntityWithIdKey<TKey>
        {
            iSelect = iSelect.WhereDynamic(id);
            // The soft-deletion test is made on the generic type at run time, so entities without
            // ISoftDeletionEntity are counted whatever their state.
            if (typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TEntity)))
            {
                // Only rows with no DeleterId are treated as existing; a soft-deleted row makes
                // the method return false.
                iSelect = iSelect.Where(a => ((ISoftDeletionEntity)a).DeleterId == null);
            }
            // The result is true when at least one matching row remains after the filters.
            return await iSelect.CountAsync() > 0;
        }

        async static public Task<bool> IfEntityExistsAsync<TEntity>(this ISelect<TEntity> iSelect, long id) where TEntity : IEntityWithIdKey<long>
        {
            iSelect = iSelect.Where(a => a.Id == id);
            if (typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TEntity)))
            {
                iSelect = iSelect.Where(a => ((ISoftDeletionEntity)a).DeleterId == null);
            }
            // Id is projected as long? so that FirstAsync yields null when no row matches, rather
            // than the default 0.
            return await iSelect.FirstAsync(a => (long?)a.Id) != null;
        }

        /// <summary>
        /// idCaseSensitive defaults to false here and is passed on to SelectById as given.
        /// </summary>
        async static public Task<bool> IfEntityExistsAsync<TEntity>(this ISelect<TEntity> iSelect, string id,
                                                                            bool idCaseSensitive = false) where TEntity : IEntityWithIdKey<string>
        {
            iSelect = iSelect.SelectById(id, idCaseSensitive);
            if (typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TEntity)))
            {
                iSelect = iSelect.Where(a => ((ISoftDeletionEntity)a).DeleterId == null);
            }
            // A string id is already nullable, so a null from FirstAsync means no row matched.
            return await iSelect.FirstAsync(a => a.Id) != null;
        }

        /// <summary>
        /// Returns every entity below the given parent, each with its depth, ordered along the tree
        /// path. Soft-deleted rows are left out unless getSoftDeletedEntries is true.
        /// </summary>
        async static public Task<List<EntityCTEResult<TTreeEntity>>> GetEntityHierarchyAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect,
                                                                                   TKey? parentId,
                                                                                   bool getSoftDeletedEntries = false,
                                                                                   int? maxLevel = null)
                                                                        where TTreeEntity : class, ITreeEntity<TKey, TTreeEntity>
                                                                        where TKey : struct
        {


            // A null parentId starts the tree at all root rows, those with no ParentId. A given id
            // starts it at that one row.
            if (parentId == null)
            {
                iSelect = iSelect.Where(it => it.ParentId == null);
            }
            else
            {
                iSelect = iSelect.WhereDynamic(parentId);
            }

            // The CTE path is built from each Id converted to text, and the ordering below sorts
            // on that path.
            iSelect = iSelect.AsTreeCte(a => a.Id + "");

            if (getSoftDeletedEntries == false && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
            {
                iSelect = iSelect.Where(a => (a as ISoftDeletionEntity).DeleterId == null);
            }

            // The comparison is lifted over int?, so a null, zero or negative maxLevel adds no
            // depth limit.
            if (maxLevel > 0)
            {
                // The limit is written as raw SQL on the CTE's level column. For maxLevel 3, only
                // rows whose cte_level is below 3 are kept.
                iSelect = iSelect.Where($"a.cte_level < {maxLevel}");
            }

            // The string "a.cte_level" in the projection reads the CTE's level column. One is
            // added to each level, so a row reported at cte_level 2 comes back with CTELevel 3.
            return (await iSelect.OrderBy("a.cte_path")
                                    .ToListAsync(a => new
                                    {
                                        entity = a,
                                        level = Convert.ToInt32("a.cte_level")
                                    }))
                    .ConvertAll(p => new EntityCTEResult<TTreeEntity>
                    {
                        Entity = p.entity,
                        CTELevel = p.level + 1,
                    });
        }

        /// <param name="noRootNameInNamePath">
        ///     If false(default), full path including root. if true, root name will not be included in the path
        /// </param>
        async static public Task<List<TTreeEntity>> GetEntityHierarchyWithNamePathAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect,
                                                                                   TKey? parentId,
                                                                                   bool noRootNameInNamePath = false,
                                                                                   bool getSoftDeletedEntries = false,
                                                                                   int? maxLevel = null,
                                                                                   string pathSeparator = @"/")
                                                                        where TTreeEntity : class, ITreeEntityWithNamePath<TKey, TTreeEntity>
                                                                        where TKey : struct
        {
            // Filtering, the recursive expansion, the depth limit and soft-deletion handling are
            // all taken from the select that SelectSelfAndChildrenRecursiveWithNamePath returns.
            iSelect = iSelect.SelectSelfAndChildrenRecursiveWithNamePath<TTreeEntity, TKey>(parentId, pathSeparator, maxLevel, getSoftDeletedEntries);

            // Each row's cte_path column is read as a string. It is passed with the entity, the
            // separator and the root flag to _setNamePath, whose return value becomes the list
            // item.
            return (await iSelect.ToListAsync(a => new
                                    {
                                        entity = a,
                                        path = "a.cte_path"
                                    }))
                    .ConvertAll(p => _setNamePath(p.entity, p.path, pathSeparator, noRootNameInNamePath));
        }

        async static public Task<List<TTreeEntity>> GetEntityHierarchyWithNamePathAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect,
                                                                                   string parentId,
                                                                                   bool noRootNameInNamePath = false,
                                                                                   bool getSoftDeletedEntries = false,
                                                                                   int? maxLevel = null,
                                                                                   string pathSeparator = @"/",
                                                                                   bool idCaseSensitive = false)
                                                                        where TTreeEntity : class, ITreeEntityWithNamePath<TTreeEntity>
        {
            // Unlike the hierarchy overload for string ids, idCaseSensitive defaults to false here
            // and is passed on unchanged.
            iSelect = iSelect.SelectSelfAndChildrenRecursiveWithNamePath(parentId, pathSeparator, maxLevel, getSoftDeletedEntries, idCaseSensitive);

            return (await iSelect.ToListAsync(a => new
            {
                entity = a,
                path = "a.cte_path"
            }))
                    .ConvertAll(p => _setNamePath(p.entity, p.path, pathSeparator, noRootNameInNamePath));
        }

    }
}
