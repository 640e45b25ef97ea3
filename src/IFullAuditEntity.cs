namespace LorvoVio.EntityBase
{
    /// <summary>
    /// Audit and soft deletion, user ids as value types.
    /// </summary>
    public interface IFullAuditEntity<TUserEntityKey> : IAuditEntity<TUserEntityKey>, ISoftDeletionEntity<TUserEntityKey> where TUserEntityKey : struct
    {
    }
    public interface IFullAuditEntityWithIdKey<TKey, TUserEntityKey> : IFullAuditEntity<TUserEntityKey> where TUserEntityKey : struct
    {
        public TKey Id { get; set; }
    }
    /// <summary>
    /// Audit and soft deletion, user ids as strings.
    /// </summary>
    public interface IFullAuditEntity : IAuditEntity, ISoftDeletionEntity
    {
    }
    public interface IFullAuditEntityWithIdKey<TKey> : IFullAuditEntity
    {
        public TKey Id { get; set; }
    }
}
