/*
 * Links an entity to an optional department, by nullable value-type key or by string key.
 */
namespace LorvoVio.EntityBase
{
    public interface IDeptRelatedEntity<TDeptEntityKey> :IEntity where TDeptEntityKey : struct
    {
        public TDeptEntityKey? DeptId { get; set; }
    }
    public interface IDeptRelatedEntity : IEntity
    {
        public string DeptId { get; set; }
    }
}
