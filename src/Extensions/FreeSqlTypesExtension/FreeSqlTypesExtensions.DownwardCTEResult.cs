using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LorvoVio.Utils.Extensions.StringExtension;

namespace LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension
{
    public static partial class FreeSqlTypesExtensions
    {
        public static async Task<List<EntityCTEResult<TTreeEntity>>> GetDownwardCTEResultAsync<TTreeEntity>(this FreeSql.ISelect<TTreeEntity> iSelect, string parentId, bool idCaseSensitive = false, bool getSoftDeletedEntries = false, int? maxLevel = null)
            where TTreeEntity : class, ITreeEntity<TTreeEntity>
        {
            if (parentId.IsNullOrEmpty())
                iSelect = iSelect.Where(a => a.ParentId == null);
            else if (idCaseSensitive)
                iSelect = iSelect.Where(a => a.Id == parentId);
            else
                iSelect = iSelect.Where(a => a.Id.ToLower() == parentId.ToLower());

            iSelect = iSelect.AsTreeCte(
                a => a.Id
#if !SQLite
                , false
#endif
                , pathSeparator: " -> ");

            //Filter the deleted data. 过滤已删除的数据。
            if (!getSoftDeletedEntries && typeof(ISoftDeletionEntity).IsAssignableFrom(typeof(TTreeEntity)))
                iSelect = iSelect.Where(a => (a as ISoftDeletionEntity).DeleterId == null);
            if (maxLevel > 0)
                iSelect = iSelect.Where($"a.cte_level < {maxLevel}");

            var queryResult = await iSelect.OrderBy("a.cte_path")
                .ToListAsync(a => new { entity = a, level = Convert.ToInt32("a.cte_level") });
            return queryResult.ConvertAll(p => new EntityCTEResult<TTreeEntity> { Entity = p.entity, CTELevel = p.level + 1 });
        }
    }
}
