using FreeSql.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
#region 每种ID类型的两个类

/// <summary>
/// 定义 可排序的审计实体(ID由使用者选择为long或string等类型) <see cref="ISortableEntityWithIdKey{TKey}"/>基本实现 需要子类实现
/// </summary>
/// <typeparam name="TUserEntityKey"></typeparam>
public abstract class SortableAuditEntityWithIdKey<TKey, TUserEntityKey> : AuditEntity<TUserEntityKey>, ISortableEntityWithIdKey<TKey>, IAuditEntityWithIdKey<TKey, TUserEntityKey>
    where TUserEntityKey : struct
{

    /// <summary>
    /// Primary key without IsIdentity, so nothing in this class fills it; the caller must set a
    /// unique value before insert, or a derived class must supply a default as the UUID classes do.
    /// </summary>
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    [Required]
    public virtual TKey Id { get; set; }

    /// <summary>
    /// Returns null rather than throwing when a reference-type key is still unset.
    /// </summary>
    public override string ToString() => Id?.ToString();


    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="SortableEntity"]/DisplayOrderDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder)]
    [Display(Name = "显示顺序")]
    [Required]
    public virtual int DisplayOrder { get; set; } = 1;
}

/// <summary>
///  定义 可排序的审计实体(ID由使用者选择为long或string等类型) <see cref="ISortableEntityWithIdKey{TKey}"/>基本实现 需要子类实现
/// </summary>
public abstract class SortableAuditEntityWithIdKey<TKey> : AuditEntity, ISortableEntityWithIdKey<TKey>, IAuditEntityWithIdKey<TKey>
{
    /// <summary>
    /// Not an identity column, so the key must be assigned before saving; a duplicate or default
    /// value collides on insert.
    /// </summary>
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    [Required]
    public virtual TKey Id { get; set; }

    /// <summary>
    /// A null key yields null, so callers that print this must allow for it.
    /// </summary>
    public override string ToString() => Id?.ToString();

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="SortableEntity"]/DisplayOrderDoc/*' />
    [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder)]
    [Display(Name = "显示顺序")]
    [Required]
    public virtual int DisplayOrder { get; set; } = 1;
}
#endregion


#region 两个默认实现类
/// <summary>
/// 定义 审计实体 ID为long类型的 <see cref="IAuditEntityWithIdKey{TKey}"/>（<see cref="IEntityWithIdKey"/>） 类
/// </summary>
public abstract class AuditEntityWithIdKey : AuditEntityWithIdKey<long>, IEntityWithIdKey, IAuditEntity
{

}
/// <summary>
/// 定义 可排序的审计实体 ID为long类型的 <see cref="ISortableEntityWithIdKey{TKey}"/>（<see cref="IEntityWithIdKey"/>） 类
/// </summary>
public abstract class SortableAuditEntityWithIdKey : SortableAuditEntityWithIdKey<long>, ISortableEntityWithIdKey, IAuditEntity
{

}
#endregion
