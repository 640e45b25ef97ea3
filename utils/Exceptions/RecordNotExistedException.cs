/*
 * Exceptions for a record that is missing by id; the message gives the entity type's simple name
 * and quotes the id. One form takes any key type, and the other takes long or string ids.
 */
namespace LorvoVio.Utils.Exceptions
{
    /// <summary>
    /// 指定 Id 的记录不存在时抛出的异常
    /// </summary>
    public class RecordNotExistedException<TEntity, TKey> : Exception
    {
        public RecordNotExistedException(TKey id)
            : base($"{typeof(TEntity).Name} record with id '{id}' does not exist.") { }
    }

    /// <summary>
    /// 指定 Id（long 或 string）的记录不存在时抛出的异常
    /// </summary>
    public class RecordNotExistedException<TEntity> : Exception
    {
        public RecordNotExistedException(long id)
            : base($"{typeof(TEntity).Name} record with id '{id}' does not exist.") { }

        public RecordNotExistedException(string id)
            : base($"{typeof(TEntity).Name} record with id '{id}' does not exist.") { }
    }
}
