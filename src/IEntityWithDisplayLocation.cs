/*
 * Contract for entities exposing an integer display location value.
 */
namespace LorvoVio.EntityBase
{
    public interface IEntityWithDisplayLocation
    {
        int DisplayLocation { get; set; }
    }
}
