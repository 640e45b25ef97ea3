/*
 * Contract for entities that carry a settable Text string.
 */
namespace LorvoVio.EntityBase
{
    public interface IEntityWithText : IEntity
    {
        string Text { get; set; }
    }
}
