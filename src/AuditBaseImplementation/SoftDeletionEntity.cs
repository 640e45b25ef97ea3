using FreeSql.DataAnnotations;
using LorvoVio.Utils.Extensions.StringExtension;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 定义 带 删除人 Id 删除人名称 ,删除时间 的实体基类 [需要子类实现 如 Entity Id的默认主键等]
/// </summary>
public abstract class SoftDeletionEntity<TUserEntityKey> : ISoftDeletionEntity<TUserEntityKey> where TUserEntityKey : struct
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
        // Computed, not mapped: the summary exists only in memory, and DeleterName has to be
        // loaded separately for it to read well.
        get
        {
            // Deleted state is keyed on DeleterId alone. A DeletedTime without a DeleterId yields
            // null, while an id without a time gives "name@" with nothing after the @.
            return DeleterId.HasValue ? $"{DeleterName}@{DeletedTime?.ToString(EntityHelper.DateTimeFormatString_DayTime)}" : null;
        }
    }


}
/// <summary>
/// 定义 带 删除人 Id 删除人名称 ,删除时间 的实体基类 [需要子类实现 如 Entity Id的默认主键等]
/// </summary>
public abstract class SoftDeletionEntity : ISoftDeletionEntity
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
        // Recomputed on each read and never written to the table.
        get
        {
            // Null and empty DeleterId are both treated as not deleted, so either one suppresses
            // the "deleter@time" text.
            return DeleterId.NotNullNorEmpty() ? $"{DeleterName}@{DeletedTime?.ToString(EntityHelper.DateTimeFormatString_DayTime)}" : null;
        }
    }
}
