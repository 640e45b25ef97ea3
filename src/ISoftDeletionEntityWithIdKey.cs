/*
 * Adds a primary Id of type TKey to both soft-deletion contracts, pairing with either user-key
 * style.
 */
namespace LorvoVio.EntityBase
{
    public interface ISoftDeletionEntityWithIdKey<TKey, TUserEntityKey> : ISoftDeletionEntity<TUserEntityKey> where TUserEntityKey : struct
    {
        TKey Id { get; set; }
    }
    public interface ISoftDeletionEntityWithIdKey<TKey> : ISoftDeletionEntity
    {
        TKey Id { get; set; }
    }
}
