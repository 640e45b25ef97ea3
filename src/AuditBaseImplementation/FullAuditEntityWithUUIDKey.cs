using FreeSql.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 定义 ID为string类型 实体 (带有审计字段) 需要子类实现 对应的ID特性
/// <para>由子类提供一个主键的特性</para>
/// </summary>
public abstract class FullAuditEntityWithUUIDKey<TUserEntityKey> : FullAuditEntityWithIdKey<string, TUserEntityKey>, IEntityWithUUIDKey, IFullAuditEntity<TUserEntityKey>
    where TUserEntityKey : struct
{

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]
    [Required]
    public override string Id { get; set; } = Guid.NewGuid().ToString("N");
}


/// <summary>
/// 定义 ID为string类型 实体 (带有审计字段) 需要子类实现 对应的ID特性
/// <para>由子类提供一个主键的特性</para>
/// </summary>
public abstract class FullAuditEntityWithUUIDKey : FullAuditEntityWithIdKey<string>, IEntityWithUUIDKey, IFullAuditEntity
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]
    [Required]
    public override string Id { get; set; } = Guid.NewGuid().ToString("N");
}
