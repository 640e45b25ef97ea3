using FreeSql.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 可排序的审计实体基类(ID默认为自增) 若是UUID等其他ID 则选择URecord 自维护CreationTime
/// <para>定义 <see cref="IAuditEntity{TUserEntityKey}"/>, <see cref="ISortableEntityWithAutoIdKey"/> 的基本的实体</para>
/// </summary>
/// <typeparam name="TUserEntityKey"></typeparam>
public abstract class SortableAuditEntityWithAutoIdKey<TUserEntityKey> : AuditEntity<TUserEntityKey>, ISortableEntityWithAutoIdKey, IAuditEntity<TUserEntityKey>
    where TUserEntityKey : struct
{

    /// <summary>
    /// The key is an identity column, so the database assigns it on insert; the value set here
    /// before saving is not the stored one, and it stays 0 until the insert returns.
    /// </summary>
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    public virtual long Id { get; set; }

    /// <summary>
    /// Shows only the key, so an unsaved record prints "0" and two unsaved records print the same
    /// text.
    /// </summary>
    public override string ToString() => Id.ToString();


    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="SortableEntity"]/DisplayOrderDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder)]
    [Display(Name = "显示顺序")]
    [Required]
    public virtual int DisplayOrder { get; set; } = 1;
}

/// <summary>
/// 可排序的审计实体基类(ID默认为自增) 若是UUID等其他ID 则选择URecord 自维护CreationTime
/// <para>定义 <see cref="IAuditEntity"/>, <see cref="ISortableEntityWithAutoIdKey"/> 的基本的实体</para>
/// </summary>
public abstract class SortableAuditEntityWithAutoIdKey : AuditEntity, ISortableEntityWithAutoIdKey, IAuditEntity
{
    /// <summary>
    /// Identity column as in the generic variant: the database fills the key on insert, and a new
    /// record reads 0 until then.
    /// </summary>
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    public virtual long Id { get; set; }

    /// <summary>
    /// Prints only the key; every unsaved instance prints "0".
    /// </summary>
    public override string ToString() => Id.ToString();

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="SortableEntity"]/DisplayOrderDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder)]
    [Display(Name = "显示顺序")]
    [Required]
    public virtual int DisplayOrder { get; set; } = 1;
}
