/*
 * Contract for entities that carry a department path string.
 */
namespace LorvoVio.EntityBase
{
    public interface IEntityWithDeptPath
    {
        string DeptPath { get; set; }
    }
}
