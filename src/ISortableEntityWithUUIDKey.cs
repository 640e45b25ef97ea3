namespace LorvoVio.EntityBase;

/// <summary>
/// 表示带有 Guid键ID + 自定义排序功能 的实体类标记接口。
/// </summary>
public interface ISortableEntityWithUUIDKey : IEntityWithUUIDKey, ISortableEntity
{
}
