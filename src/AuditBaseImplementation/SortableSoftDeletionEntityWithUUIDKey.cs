/*
 * Sortable soft-deletion entities whose string key gets a fresh Guid at construction, for either
 * user-key style.
 */
using System;
using FreeSql.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation
{

    public abstract class SortableSoftDeletionEntityWithUUIDKey<TUserEntityKey> :
        SortableSoftDeletionEntityWithIdKey<string, TUserEntityKey>, ISortableEntityWithUUIDKey where TUserEntityKey : struct
    {
        /// <summary>
        /// "N" formatting yields 32 hex characters without hyphens, within the 36-character limit.
        /// The override keeps the primary-key mapping and adds a length and non-null constraint.
        /// </summary>
        [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false), Required]
        public override string Id { get; set; } = Guid.NewGuid().ToString("N");
    }

    public abstract class SortableSoftDeletionEntityWithUUIDKey : SortableSoftDeletionEntityWithIdKey<string>, ISortableEntityWithUUIDKey
    {
        [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false), Required]
        public override string Id { get; set; } = Guid.NewGuid().ToString("N");
    }
}
