namespace LorvoVio.EntityBase
{
    /// <summary>
    /// Key type is chosen by the implementing record.
    /// </summary>
    public interface IEntityWithIdKey<TKey> : IEntity
    {
        TKey Id { get; set; }
    }
}
