using System.ComponentModel.DataAnnotations;
using FreeSql.DataAnnotations;

namespace LorvoVio.EntityBase;

/// <summary>
///  带有 Long键ID 的实体基类，如果是数据库自动生成，使用此类
/// </summary>
public abstract class EntityWithAutoIdKey : IEntityWithAutoIdKey
{
    /// <summary>
    ///  获取或设置 Id，用于子类自定义列名，不要使用默认的 Id 名称
    /// </summary>
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    public virtual long Id { get; set; }

    /// <summary>
    /// 返回对象的字符串 Id值
    /// </summary>
    /// <returns>字符串 Id值</returns>
    public override string ToString()
    {
        // Subclasses may override Id with another column name; ToString reads the override through
        // virtual dispatch.
        return this.Id.ToString();
    }
}

/// <summary>
///  带有 Long键ID + 自定义排序功能 的实体基类，如果是数据库自动生成，使用此类
/// </summary>
public abstract class SortableEntityWithAutoIdKey : ISortableEntityWithAutoIdKey
{
    /// <summary>
    ///  获取或设置 Id，用于子类自定义列名，不要使用默认的 Id 名称
    /// </summary>
    [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
    public virtual long Id { get; set; }

    /// <summary>
    /// 返回对象的字符串 Id值
    /// </summary>
    /// <returns>字符串 Id值</returns>
    public override string ToString()
    {
        // Same Id text as the non-sortable base, so both kinds of entity print the same way.
        return this.Id.ToString();
    }

    /// <summary>
    /// 显示顺序，默认为 1
    /// </summary>
    [Column(Position = (short)EntityHelper.ColPositionConst.DisplayOrder)]
    [Display(Name = "显示顺序")]
    [Required]
    public virtual int DisplayOrder { get; set; } = 1;
}
