using FreeSql.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
///  定义 可排序的审计实体(ID为string类型的UUID 此类实体除了默认的审计字段 还拥有 <see cref="ISortableEntityWithUUIDKey"/>的特征) 需要子类实现 对应的ID特性
/// </summary>
public abstract class SortableAuditEntityWithUUIDKey<TUserEntityKey> : SortableAuditEntityWithIdKey<string, TUserEntityKey>, ISortableEntityWithUUIDKey, IAuditEntity<TUserEntityKey>
    where TUserEntityKey : struct
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]
    [Required]
    public override string Id { get; set; } = Guid.NewGuid().ToString("N");

}

/// <summary>
/// 定义 可排序的审计实体(ID为string类型的UUID 此类实体除了默认的审计字段 还拥有 <see cref="ISortableEntityWithUUIDKey"/>的特征) 需要子类实现 对应的ID特性
/// </summary>
public abstract class SortableAuditEntityWithUUIDKey : SortableAuditEntityWithIdKey<string>, ISortableEntityWithUUIDKey, IAuditEntity
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]
    [Required]
    public override string Id { get; set; } = Guid.NewGuid().ToString("N");
}
