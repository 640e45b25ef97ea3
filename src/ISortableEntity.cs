/*
 * Contract for entities ordered by an integer DisplayOrder value.
 */
using System.ComponentModel.DataAnnotations;

namespace LorvoVio.EntityBase
{
    public interface ISortableEntity : IEntity
    {
        int DisplayOrder { get; set; }
    }
}
