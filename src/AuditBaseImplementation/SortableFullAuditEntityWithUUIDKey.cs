using FreeSql.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase.AuditBaseImplementation;
/// <summary>
///  定义 可排序的实体(带有审计字段)
/// <para>ID为string类型 (带有审计字段) 需要子类实现 对应的ID特性 ,若 Id是Identity 则表达式为<c>[Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]</c></para>  
/// </summary>
public abstract class SortableFullAuditEntityWithUUIDKey<TUserEntityKey> : SortableFullAuditEntityWithIdKey<string, TUserEntityKey>, ISortableEntityWithUUIDKey, IFullAuditEntity<TUserEntityKey>
    where TUserEntityKey : struct
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]
    [Required]
    public override string Id { get; set; } = Guid.NewGuid().ToString("N");
}
/// <summary>
///  定义 可排序的实体(带有审计字段)
/// <para>ID为string类型 (带有审计字段) 需要子类实现 对应的ID特性 ,若 Id是Identity 则表达式为<c>[Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]</c></para>
/// </summary>
public abstract class SortableFullAuditEntityWithUUIDKey : SortableFullAuditEntityWithIdKey<string>, ISortableEntityWithUUIDKey, IFullAuditEntity
{
    /// <include file = '../LorvoVio.EntityBase/Doc/EntityBaseTypes.xml' path= 'EntityBaseTypes/Doc/Entity[@name="BaseEntity"]/IdDoc/*' />
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]
    [Required]
    public override string Id { get; set; } = Guid.NewGuid().ToString("N");
}
