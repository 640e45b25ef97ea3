using System;
using System.ComponentModel.DataAnnotations;
using FreeSql.DataAnnotations;

namespace LorvoVio.EntityBase;

/// <summary>
/// 带有 Guid键ID 的实体类基类，Guid 由 32位字符串表示(对应数据库中 char(36) 类型，数据没有'-'，更短)。
/// </summary>
public abstract class EntityWithUUIDKey : EntityWithIdKey<string>, IEntityWithUUIDKey
{
	/// <summary>
	/// 获取或设置 Id 唯一标识(Guid）
	/// </summary>
	[Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]
    [Required]
    public override string Id { get; set; } = Guid.NewGuid().ToString("N");
}

/// <summary>
/// 带有 Guid键ID + 自定义排序功能 的实体类基类，Guid 由 32位字符串表示(对应数据库中 char(36) 类型，数据没有'-'，更短)。
/// </summary>
public abstract class SortableEntityWithUUIDKey : SortableEntityWithIdKey<string>, ISortableEntityWithUUIDKey
{
    /// <summary>
    /// 获取或设置 Id 唯一标识(Guid）
    /// </summary>
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id, StringLength = 36, IsNullable = false)]
    [Required]
    public override string Id { get; set; } = Guid.NewGuid().ToString("N");
}
