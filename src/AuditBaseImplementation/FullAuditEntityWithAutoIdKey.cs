using FreeSql.DataAnnotations;
using LorvoVio.Utils.Extensions.StringExtension;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 定义 ID默认为自增 带 审计字段的实体基类[需要子类实现对应的ID特性]
/// <para>同带跟版本号的实体基类 一样 可以使用审计人和时间字段并不产生Intercpet和Filter ， 由各AU自行处理</para>
/// </summary>
public abstract class FullAuditEntityWithAutoIdKey<TUserEntityKey> : FullAuditEntity<TUserEntityKey>, IEntityWithAutoIdKey, IFullAuditEntity<TUserEntityKey>
    where TUserEntityKey : struct
{

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    public virtual long Id { get; set; }

    /// <summary>
    /// Prints only the database-assigned key, which reads "0" before insert.
    /// </summary>
    public override string ToString() => Id.ToString();
}

/// <summary>
/// 定义 ID默认为自增 带 审计字段的实体基类[需要子类实现对应的ID特性]
/// <para>同带跟版本号的实体基类 一样 可以使用审计人和时间字段并不产生Intercpet和Filter ， 由各AU自行处理</para>
/// </summary>
public abstract class FullAuditEntityWithAutoIdKey : FullAuditEntity, IEntityWithAutoIdKey, IFullAuditEntity
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    public virtual long Id { get; set; }

    /// <summary>
    /// Prints "0" until the identity key is filled on insert.
    /// </summary>
    public override string ToString() => Id.ToString();
}
