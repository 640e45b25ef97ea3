using FreeSql.DataAnnotations;
using LorvoVio.Utils.Extensions.StringExtension;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 定义 <see cref="IFullAuditEntityWithIdKey{TKey, TUserEntityKey}"/> 的基本的实体，需要子类实现
/// <para>先看这里 <see href="https://github.com/2881099/FreeSql/wiki/3.3-%E6%8C%87%E5%AE%9A%E6%9F%A5%E8%AF%A2%E5%88%97">ICustomUpdateValue实现</see> 
/// 在增删改的Dto上定义哪些属性 通过指定FreeSql.Repository.Dto 完成审计的 特定查询</para>
/// [定义 <see cref="IFullAuditEntityWithIdKey{TKey, TUserEntityKey}"/>的带审计字段的实体基类 
/// <para>属性双向绑定到IAuditEntity或ISoftDeletionEntity上</para>]
/// </summary>
public abstract class FullAuditEntityWithIdKey<TKey, TUserEntityKey> : FullAuditEntity<TUserEntityKey>, IFullAuditEntityWithIdKey<TKey, TUserEntityKey>
    where TUserEntityKey : struct
{

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    [Required]
    public virtual TKey Id { get; set; }

    /// <summary>
    /// Not an identity column, so the key must be set before saving. A null key makes this return
    /// null.
    /// </summary>
    public override string ToString() => Id?.ToString();
}

/// <summary>
///  定义 <see cref="IFullAuditEntityWithIdKey{TKey}"/> 的基本的实体，需要子类实现
/// <para>先看这里 <see href="https://github.com/2881099/FreeSql/wiki/3.3-%E6%8C%87%E5%AE%9A%E6%9F%A5%E8%AF%A2%E5%88%97">ICustomUpdateValue实现</see> 
/// 在增删改的Dto上定义哪些属性 通过指定FreeSql.Repository.Dto 完成审计的 特定查询</para>
/// [定义 <see cref="IFullAuditEntityWithIdKey{TKey}"/>的带审计字段的实体基类 
/// <para>属性双向绑定到IAuditEntity或ISoftDeletionEntity上</para>]
/// </summary>
public abstract class FullAuditEntityWithIdKey<TKey> : FullAuditEntity, IFullAuditEntityWithIdKey<TKey>
{

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    [Required]
    public virtual TKey Id { get; set; }

    /// <summary>
    /// The key is supplied by the caller. An unset reference-type key gives null here, not an
    /// exception.
    /// </summary>
    public override string ToString() => Id?.ToString();
}
