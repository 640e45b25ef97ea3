/*
 * Internal helpers that return a select narrowed to one entity by id, or throw
 * RecordNotExistedException when no such row exists. A second set of public methods reads an
 * entity tree with name paths built from the CTE path, always keeping the root name. Each
 * SelectEntity runs one synchronous query to check that the row exists, then hands back a newly
 * filtered select for the caller to run.
 */
using FreeSql;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using LorvoVio.Utils.Exceptions;

namespace LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension
{
    static public partial class FreeSqlTypesExtensions
    {
        #region SelectEntity

        /// <summary>
        /// The existence check runs the query at once with First. Only when a row is found is the
        /// id-filtered select returned for further use.
        /// </summary>
        internal static ISelect<TEntity> SelectEntity<TEntity, TKey>(this ISelect<TEntity> iSelect, TKey id) where TEntity : IEntityWithIdKey<TKey>
        {
            // Id is boxed to object so that a value-type key still yields null when no row
            // matches.
            return iSelect.WhereDynamic(id).First(a => (object)a.Id) == null ?
                                                                            throw new RecordNotExistedException<TEntity, TKey>(id)
                                                                            : iSelect.WhereDynamic(id);
        }

        internal static ISelect<TEntity> SelectEntity<TEntity>(this ISelect<TEntity> iSelect, long id) where TEntity : IEntityWithIdKey<long>
        {
            // Projecting Id as long? makes a missing row come back as null instead of 0.
            return iSelect.Where(a => a.Id == id).First(a => (long?)a.Id) == null ?
                                                                                            throw new RecordNotExistedException<TEntity>(id)
                                                                                            : iSelect.Where(a => a.Id == id);
        }

        /// <summary>
        /// idCaseSensitive is passed to SelectById as given, null included.
        /// </summary>
        internal static ISelect<TEntity> SelectEntity<TEntity>(this ISelect<TEntity> iSelect,
                                                                string id,
                                                                bool? idCaseSensitive = null) where TEntity : IEntityWithIdKey<string>
        {
            // Both the check and the returned select go through SelectById with the same case
            // setting, so they match the same rows.
            return iSelect.SelectById(id, idCaseSensitive).First(a => a.Id) == null ?
                                                                                        throw new RecordNotExistedException<TEntity>(id)
                                                                                        : iSelect.SelectById(id, idCaseSensitive);
        }

        #endregion

        /// <summary>
        /// Gives the same result as GetEntityHierarchyWithNamePathAsync with noRootNameInNamePath
        /// false, so each name path includes the root name.
        /// </summary>
        async static public Task<List<TTreeEntity>> GetEntityHierarchyAsync<TTreeEntity, TKey>(this ISelect<TTreeEntity> iSelect,
                                                                                   TKey? parentId,
                                                                                   string pathSeparator = @"/",
                                                                                   int? maxLevel = null,
                                                                                   bool getSoftDeletedEntries = false)
                                                                        where TTreeEntity : class, ITreeEntityWithNamePath<TKey, TTreeEntity>
                                                                        where TKey : struct
        {
            iSelect = iSelect.SelectSelfAndChildrenRecursiveWithNamePath<TTreeEntity, TKey>(parentId, pathSeparator, maxLevel, getSoftDeletedEntries);

            // Each row's cte_path column is read as a string and handed to _setNamePath together
            // with its entity.
            return (await iSelect.ToListAsync(a => new
            {
                entity = a,
                path = "a.cte_path"
            }))
                    .ConvertAll(p => _setNamePath(p.entity, p.path, pathSeparator, false));
        }
        
        /// <summary>
        /// For string ids, a null idCaseSensitive is turned into true before the tree query is
        /// built.
        /// </summary>
        async static public Task<List<TTreeEntity>> GetEntityHierarchyAsync<TTreeEntity>(this ISelect<TTreeEntity> iSelect,
                                                                                   string parentId,
                                                                                   string pathSeparator = @"/",
                                                                                   int? maxLevel = null,
                                                                                   bool getSoftDeletedEntries = false,
                                                                                   bool? idCaseSensitive = null)
                                                                        where TTreeEntity : class, ITreeEntityWithNamePath<TTreeEntity>

        {
            // idCaseSensitive ?? true makes case-sensitive id matching the default here, while the
            // name-path overload defaults to false.
            iSelect = iSelect.SelectSelfAndChildrenRecursiveWithNamePath(parentId, pathSeparator, maxLevel, getSoftDeletedEntries, idCaseSensitive ?? true);

            // The root name is always kept, because false is passed as the root flag.
            return (await iSelect.ToListAsync(a => new
            {
                entity = a,
                path = "a.cte_path"
            }))
                    .ConvertAll(p => _setNamePath(p.entity, p.path, pathSeparator, false));
        }
    }
}
