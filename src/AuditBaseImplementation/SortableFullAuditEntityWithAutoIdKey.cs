using FreeSql.DataAnnotations;
using LorvoVio.Utils.Extensions.StringExtension;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 可排序的实体 并且ID是自增且有审计字段 
/// 若是UUID等其他ID 则选择 URecord 与 ISortableEntity(IEntityWithIdKey) 自维护
/// </summary>
public abstract class SortableFullAuditEntityWithAutoIdKey<TUserEntityKey> : FullAuditEntity<TUserEntityKey>, ISortableEntityWithAutoIdKey, IFullAuditEntity<TUserEntityKey>
    where TUserEntityKey : struct
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    public virtual long Id { get; set; }

    /// <summary>
    /// Prints only the key; unsaved records all show "0".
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
/// 若是UUID等其他ID 则选择 URecord 与 ISortableEntity(IEntityWithIdKey) 自维护
/// </summary>
public abstract class SortableFullAuditEntityWithAutoIdKey : FullAuditEntity, ISortableEntityWithAutoIdKey, IFullAuditEntity
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    public virtual long Id { get; set; }

    /// <summary>
    /// Prints only the key, which stays 0 until the database assigns it.
    /// </summary>
    public override string ToString() => Id.ToString();

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="SortableEntity"]/DisplayOrderDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder)]
    [Display(Name = "显示顺序")]
    [Required]
    public virtual int DisplayOrder { get; set; } = 1;
}
