namespace LorvoVio.EntityBase;

/// <inheritdoc cref="ISortableEntityWithIdKey{TKey}"/>
public interface ISortableEntityWithIdKey : IEntityWithIdKey, ISortableEntityWithIdKey<long>, ISortableEntity
{
}

/// <summary>
/// 表示带有指定类型为 [TKey] ID + 自定义排序功能的实体类的标记接口。
/// </summary>
/// <typeparam name="TKey">Id的类型。</typeparam>
public interface ISortableEntityWithIdKey<TKey> : IEntityWithIdKey<TKey>, ISortableEntity
{
}
