/*
 * Contract for entities exposing a settable integer node level.
 */
namespace LorvoVio.EntityBase
{
    public interface IEntityWithNodeLevel : IEntity
    {
        int NodeLevel { get; set; }
    }
}
