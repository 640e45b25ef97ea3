/*
 * Soft-deletion contracts with the deleter name and time on the base. The deleter id is either a
 * nullable value-type key or a string.
 */
using System;

namespace LorvoVio.EntityBase
{
    public interface ISoftDeletionEntityBase : IEntity
    {
        string DeleterName { get; set; }
        DateTime? DeletedTime { get; set; }
    }
    public interface ISoftDeletionEntity<TUserEntityKey>: ISoftDeletionEntityBase, IEntity where TUserEntityKey : struct
    {
        TUserEntityKey? DeleterId { get; set; }
    }
    public interface ISoftDeletionEntity : ISoftDeletionEntityBase
    {
        string DeleterId { get; set; }
    }
}
