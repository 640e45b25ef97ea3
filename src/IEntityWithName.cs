/*
 * Contract for entities with a readable and settable Name string.
 */
namespace LorvoVio.EntityBase
{
    public interface IEntityWithName : IEntity
    {
        string Name { get; set; }
    }
}
