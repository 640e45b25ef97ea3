using FreeSql.DataAnnotations;
using LorvoVio.Utils.Extensions.StringExtension;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 可排序的实体 并且ID是自增且有审计字段
/// 像UUID等其他ID 则选择 <see cref="SortableSoftDeletionEntityWithIdKey{TKey}"/> 与 <see cref="ISortableEntityWithIdKey{TKey}"/> 自维护
/// </summary>
public abstract class SortableSoftDeletionEntityWithAutoIdKey<TUserEntityKey> : SoftDeletionEntity<TUserEntityKey>, ISortableEntityWithAutoIdKey, ISoftDeletionEntityWithIdKey<long, TUserEntityKey>
        where TUserEntityKey : struct
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    public virtual long Id { get; set; }


    /// <summary>
    /// Only the identity key is printed; it is 0 until insert.
    /// </summary>
    public override string ToString() => Id.ToString();

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="SortableEntity"]/DisplayOrderDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder)]
    [Display(Name = "显示顺序")]
    [Required]
    public virtual int DisplayOrder { get; set; } = 1;
}

/// <summary>
/// 可排序的实体 并且ID是自增且有审计字段
/// 像UUID等其他ID 则选择 <see cref="SortableSoftDeletionEntityWithIdKey{TKey}"/> 与 <see cref="ISortableEntityWithIdKey{TKey}"/> 自维护
/// </summary>
public abstract class SortableSoftDeletionEntityWithAutoIdKey : SoftDeletionEntity, ISortableEntityWithAutoIdKey, ISoftDeletionEntityWithIdKey<long>
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    public virtual long Id { get; set; }

    /// <summary>
    /// Prints the database-assigned key, or "0" for a record not yet saved.
    /// </summary>
    public override string ToString() => Id.ToString();

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="SortableEntity"]/DisplayOrderDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder)]
    [Display(Name = "显示顺序")]
    [Required]
    public virtual int DisplayOrder { get; set; } = 1;
}
