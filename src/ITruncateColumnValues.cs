/*
 * Lets an entity produce a TEntity with column values truncated for a FreeSql DataType.
 */
using FreeSql;

namespace LorvoVio.EntityBase
{
    public interface ITruncateColumnValues<TEntity> where TEntity : IEntity
    {
        TEntity TruncateColumnValues(DataType dbType);
    }
}
