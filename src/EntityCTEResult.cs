namespace LorvoVio.EntityBase
{
    /// <summary>
    /// Holds one row of a recursive tree query: the entity plus its depth and path within the tree.
    /// </summary>
    public class EntityCTEResult<TEntity> where TEntity : IEntity
    {
        /// <summary>
        /// 获取或设置 实体数据
        /// </summary>
        public TEntity Entity { get; set; } = default!;

        /// <summary>
        /// 获取或设置 实体树状化层级
        /// </summary>
        public int CTELevel { get; set; } = default!;

        /// <summary>
        /// 获取或设置 实体树状化层级路径
        /// </summary>
        public string CTEPath { get; set; } = default!;

        public override string ToString()
        {
            // Only the entity and its level are printed; the path is left out to keep the text
            // short.
            return $"{Entity}, {CTELevel}";
        }
    }
}
