using FreeSql.DataAnnotations;
using LorvoVio.Utils.Extensions.StringExtension;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 定义带有 创建人 Id 创建人名称 ,创建时间，更新人Id，更新人名称，更新时间 更新状态的实体基类 [需要子类实现 如 ISortableEntityId  Id的默认主键等]
/// </summary>
public abstract class FullAuditEntity<TUserEntityKey> : AuditEntity<TUserEntityKey>, ISoftDeletionEntity<TUserEntityKey> where TUserEntityKey : struct
{

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="AuditEntityBase"]/DeleterIdDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DeleterId, StringLength = 36)]
    public virtual TUserEntityKey? DeleterId { get; set; }

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="AuditEntityBase"]/DeletedTimeDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DeletedTime)]
    [DataType(DataType.DateTime)]
    [Display(Name = "删除时间")]
    public virtual DateTime? DeletedTime { get; set; }

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="AuditEntityBase"]/DeleterNameDoc/*' />
    [Display(Name = "删除人")]
    [Column(IsIgnore = true)]
    public virtual string DeleterName { get; set; }


    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="AuditEntityBase"]/DeletedDescDoc/*' />
    [Display(Name = "删除时间")]
    [Column(IsIgnore = true)]
    public virtual string DeletedDesc
    {
        // The summary is computed on each read and never stored, because the column is ignored; it
        // depends on DeleterName, which is also ignored, being filled by the caller.
        get
        {
            // Only a present DeleterId marks the record as deleted here. Setting DeletedTime alone
            // still gives null. With an id but no name or time, the result is just "@" plus
            // whatever is present, for example "@" when both are missing.
            return DeleterId.HasValue ? $"{DeleterName}@{DeletedTime?.ToString(EntityHelper.DateTimeFormatString_DayTime)}" : null;
        }
    }


}
/// <summary>
/// 定义带有 创建人 Id 创建人名称 ,创建时间，更新人Id，更新人名称，更新时间 更新状态的实体基类 [需要子类实现 如 ISortableEntityId  Id的默认主键等]
/// </summary>
public abstract class FullAuditEntity : AuditEntity, ISoftDeletionEntity
{

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="AuditEntityBase"]/DeleterIdDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DeleterId, StringLength = 36)]
    public virtual string DeleterId { get; set; }

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="AuditEntityBase"]/DeletedTimeDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DeletedTime)]
    [DataType(DataType.DateTime)]
    [Display(Name = "删除时间")]
    public virtual DateTime? DeletedTime { get; set; }

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="AuditEntityBase"]/DeleterNameDoc/*' />
    [Display(Name = "删除人")]
    [Column(IsIgnore = true)]
    public virtual string DeleterName { get; set; }


    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="AuditEntityBase"]/DeletedDescDoc/*' />
    [Display(Name = "删除时间")]
    [Column(IsIgnore = true)]
    public virtual string DeletedDesc
    {
        // Same summary for a string DeleterId, rebuilt on every read and not persisted.
        get
        {
            // Both a null and an empty DeleterId count as not deleted, so clearing the id to ""
            // hides the summary just as null does.
            return DeleterId.NotNullNorEmpty() ? $"{DeleterName}@{DeletedTime?.ToString(EntityHelper.DateTimeFormatString_DayTime)}" : null;
        }
    }
}
