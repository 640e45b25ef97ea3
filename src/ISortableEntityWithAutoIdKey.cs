namespace LorvoVio.EntityBase;

/// <summary>
///  表示带有 Long键ID + 自定义排序功能 的实体类的标记接口。
/// </summary>
public interface ISortableEntityWithAutoIdKey : IEntityWithAutoIdKey, ISortableEntityWithIdKey, ISortableEntity
{
}
