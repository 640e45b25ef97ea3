/*
 * Soft-deletion entities whose string primary key gets a new Guid when the object is constructed,
 * for either user-key style.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FreeSql.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation
{
    public abstract class
        SoftDeletionEntityWithUUIDKey<TUserEntityKey> : SoftDeletionEntityWithIdKey<string, TUserEntityKey>,
            IEntityWithUUIDKey where TUserEntityKey : struct
    {
        /// <summary>
        /// Format "N" gives 32 hex digits without hyphens, so the value fits the 36-character
        /// column, which also fits the hyphenated form. Assigning Id afterwards replaces the
        /// generated value.
        /// </summary>
        [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false), Required]
        public override string Id { get; set; } = Guid.NewGuid().ToString("N");
    }

    public abstract class SoftDeletionEntityWithUUIDKey : SoftDeletionEntityWithIdKey<string>, IEntityWithUUIDKey
    {
        [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false), Required]
        public override string Id { get; set; } = Guid.NewGuid().ToString("N");
    }
}
