using FreeSql.DataAnnotations;
using LorvoVio.Utils.Extensions.StringExtension;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 定义 ID默认为自增 的 审计字段的实体基类[需要子类实现对应的ID特性]
/// <para>同带跟版本号的实体基类 一样 可以使用审计人和时间字段并不产生Intercpet和Filter ， 由各AU自行处理</para>
/// </summary>
public abstract class SoftDeletionEntityWithAutoIdKey<TUserEntityKey> : SoftDeletionEntity<TUserEntityKey>, IEntityWithAutoIdKey, ISoftDeletionEntityWithIdKey<long, TUserEntityKey>
    where TUserEntityKey : struct
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]

    public virtual long Id { get; set; }


    /// <summary>
    /// Identity key set by the database on insert, so an unsaved record prints "0".
    /// </summary>
    public override string ToString() => Id.ToString();
}

/// <summary>
///  定义 ID默认为自增 的 审计字段的实体基类[需要子类实现对应的ID特性]
/// <para>同带跟版本号的实体基类 一样 可以使用审计人和时间字段并不产生Intercpet和Filter ， 由各AU自行处理</para>
/// </summary>
public abstract class SoftDeletionEntityWithAutoIdKey : SoftDeletionEntity, IEntityWithAutoIdKey, ISoftDeletionEntityWithIdKey<long>
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]

    public virtual long Id { get; set; }

    /// <summary>
    /// Prints only the key, which reads 0 before the database assigns it.
    /// </summary>
    public override string ToString() => Id.ToString();
}
