using System.ComponentModel.DataAnnotations;
using FreeSql.DataAnnotations;

namespace LorvoVio.EntityBase;

/// <summary>
///  表示带有指定类型为 [TKey] ID的实体类基类。
/// </summary>
/// <typeparam name="TKey">Id的类型。</typeparam>
public abstract class EntityWithIdKey<TKey> : IEntityWithIdKey<TKey>
{
    /// <summary>
    ///  获取或设置 ID
    /// </summary>
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    [Required]
    public virtual TKey Id { get; set; } = default!;

    /// <summary>
    /// 返回对象的字符串 Id值
    /// </summary>
    /// <returns>字符串 ID值</returns>
    public override string? ToString()
    {
        // A null Id, such as a string key not yet set, gives null instead of throwing.
        return this.Id?.ToString();
    }
}

/// <summary>
///  带有指定类型为 [TKey] ID + 自定义排序功能的实体类基类。
/// </summary>
/// <typeparam name="TKey">Id的类型。</typeparam>
public abstract class SortableEntityWithIdKey<TKey> : ISortableEntityWithIdKey<TKey>
{
    /// <summary>
    ///  获取或设置 ID
    /// </summary>
    [Column(IsPrimary = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    [Required]
    public virtual TKey Id { get; set; } = default!;

    /// <summary>
    /// 返回对象的字符串 Id值
    /// </summary>
    /// <returns>字符串 ID值</returns>
    public override string? ToString()
    {
        // A null Id gives null here too, so callers must allow a null result.
        return this.Id?.ToString();
    }

    /// <summary>
    /// 显示顺序，默认为 1
    /// </summary>
    [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder)]
    [Display(Name = "显示顺序")]
    [Required]
    public virtual int DisplayOrder { get; set; } = 1;
}

/// <summary>
///  带有 Long键ID 的实体类基类。
/// <br/>【备注：此类为 <see cref="EntityWithIdKey{TKey}"/>, <see langword="typeof"/>(<typeparamref name="TKey"/>) <see langword="is"/> <see cref="long"/> 的特定实现。】
/// </summary>
public abstract class EntityWithIdKey : EntityWithIdKey<long>, IEntityWithIdKey
{
}

/// <summary>
///  带有 Long键ID + 自定义排序功能 的实体类基类。
/// <br/>【备注：此类为 <see cref="SortableEntityWithIdKey{TKey}"/>, <see langword="typeof"/>(<typeparamref name="TKey"/>) <see langword="is"/> <see cref="long"/> 的特定实现。】
/// </summary>
public abstract class SortableEntityWithIdKey : SortableEntityWithIdKey<long>, ISortableEntityWithIdKey
{
}
