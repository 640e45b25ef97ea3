/*
 * Abstract soft-deletion base entities that add a primary-key Id to SoftDeletionEntity. One
 * variant takes a struct user-key type, one uses string user keys, and the non-generic class fixes
 * the entity key to long.
 */
using System.Diagnostics.CodeAnalysis;
using FreeSql.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation
{
    public abstract class SoftDeletionEntityWithIdKey<TKey, TUserEntityKey>: SoftDeletionEntity<TUserEntityKey>, IEntityWithIdKey<TKey>, ISoftDeletionEntityWithIdKey<TKey, TUserEntityKey> where TUserEntityKey : struct
    {
        [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id), Required]
        public virtual TKey Id { get; set; }
        public override string ToString()
        {
            // Null-conditional call: a null Id, possible when TKey is a reference type, makes
            // ToString return null instead of throwing.
            return Id?.ToString();
        }
    }

    public abstract class SoftDeletionEntityWithIdKey<TKey> : SoftDeletionEntity, IEntityWithIdKey<TKey>, ISoftDeletionEntityWithIdKey<TKey>
    {
        [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id), Required]
        public virtual TKey Id { get; set; }
        public override string ToString()
        {
            return Id?.ToString();
        }
    }

    /// <summary>
    /// Fixes TKey to long and keeps the string user-key style.
    /// </summary>
    public abstract class SoftDeletionEntityWithIdKey : SoftDeletionEntityWithIdKey<long>, IEntityWithIdKey, IEntityWithIdKey<long>
    {
    }
}
