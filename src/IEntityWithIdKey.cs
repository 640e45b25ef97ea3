namespace LorvoVio.EntityBase
{
    /// <summary>
    /// Key type is chosen by the implementing record.
    /// </summary>
    public interface IEntityWithIdKey<TKey> : IEntity
    {
        TKey Id { get; set; }
    }

    /// <summary>
    /// Long key.
    /// </summary>
    public interface IEntityWithIdKey : IEntityWithIdKey<long>
    {
    }

    /// <summary>
    /// Long key that the database assigns (identity).
    /// </summary>
    public interface IEntityWithAutoIdKey : IEntityWithIdKey
    {
    }

    /// <summary>
    /// String key holding a Guid.
    /// </summary>
    public interface IEntityWithUUIDKey : IEntityWithIdKey<string>
    {
    }
}
