using FreeSql.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 定义 <see cref="IAuditEntityWithIdKey{TKey, TUserEntityKey}"/>的基本实体
/// <para> 需要子类实现 对应的ID特性 </para>
/// </summary>
/// <typeparam name="TUserEntityKey"></typeparam>
public abstract class AuditEntityWithIdKey<TKey, TUserEntityKey> : AuditEntity<TUserEntityKey>, IAuditEntityWithIdKey<TKey, TUserEntityKey>
    where TUserEntityKey : struct
{

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    [Required]
    public virtual TKey Id { get; set; }

    /// <summary>
    /// The null-conditional operator returns null, not an empty string, when the key is unset, for
    /// example a string key that was never assigned.
    /// </summary>
    public override string ToString() => Id?.ToString();
}

/// <summary>
/// 定义 <see cref="IAuditEntityWithIdKey{TKey}"/>的基本实体
/// <para> 需要子类实现 对应的ID特性 </para>
/// </summary>
public abstract class AuditEntityWithIdKey<TKey> : AuditEntity, IAuditEntityWithIdKey<TKey>
{

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    [Required]
    public virtual TKey Id { get; set; }
    /// <summary>
    /// A null key gives a null result here rather than throwing.
    /// </summary>
    public override string ToString() => Id?.ToString();
}
