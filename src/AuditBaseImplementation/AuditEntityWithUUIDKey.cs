using FreeSql.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
/// 定义 ID为string类型 实体 (拥有审计字段) 需要子类实现 对应的ID特性
/// </summary>
public abstract class AuditEntityWithUUIDKey<TUserEntityKey> : AuditEntityWithIdKey<string, TUserEntityKey>, IEntityWithUUIDKey, IAuditEntity<TUserEntityKey>
    where TUserEntityKey : struct
{

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]
    [Required]
    public override string Id { get; set; } = Guid.NewGuid().ToString("N");
}

/// <summary>
/// 定义 ID为string类型 实体 (拥有审计字段) 需要子类实现 对应的ID特性
/// </summary>
public abstract class AuditEntityWithUUIDKey : AuditEntityWithIdKey<string>, IEntityWithUUIDKey, IAuditEntity
{

    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]
    [Required]
    public override string Id { get; set; } = Guid.NewGuid().ToString("N");
}
