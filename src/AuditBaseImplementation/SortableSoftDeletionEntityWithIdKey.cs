/*
 * Soft-deletion base entities with a primary-key Id plus an integer DisplayOrder column for
 * sorting. They derive straight from SoftDeletionEntity rather than from the plain Id-keyed
 * classes, so Id and ToString are declared again here.
 */
using FreeSql.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation
{
    public abstract class SortableSoftDeletionEntityWithIdKey<TKey, TUserEntityKey>: SoftDeletionEntity<TUserEntityKey>, ISortableEntityWithIdKey<TKey>, ISoftDeletionEntityWithIdKey<TKey, TUserEntityKey> where TUserEntityKey : struct
    {
        [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id), Required]
        public virtual TKey Id { get; set; }
        public override string ToString()
        {
            // A null Id, possible for reference key types, makes ToString return null instead of
            // throwing.
            return Id?.ToString();
        }

        /// <summary>
        /// New instances start with order 1. The column position comes from the shared EntityHelper
        /// constant, like Id's.
        /// </summary>
        [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder), Display(Name = "显示顺序"), Required]
        public virtual int DisplayOrder { get; set; } = 1;
    }

    public abstract class SortableSoftDeletionEntityWithIdKey<TKey> : SoftDeletionEntity, ISortableEntityWithIdKey<TKey>, ISoftDeletionEntityWithIdKey<TKey>
    {
        [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id), Required]
        public virtual TKey Id { get; set; }
        public override string ToString()
        {
            return Id?.ToString();
        }

        [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder), Display(Name = "显示顺序"), Required]
        public virtual int DisplayOrder { get; set; } = 1;
    }

    /// <summary>
    /// Non-generic form: long entity key with string user keys.
    /// </summary>
    public abstract class SortableSoftDeletionEntityWithIdKey : SortableSoftDeletionEntityWithIdKey<long>, ISortableEntityWithIdKey
    {
    }
}
