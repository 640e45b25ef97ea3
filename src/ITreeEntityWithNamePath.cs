namespace LorvoVio.EntityBase
{
    /// <summary>
    /// NamePath holds the names along the tree path.
    /// </summary>
    public interface ITreeEntityWithNamePath : IEntityWithName
    {
        string NamePath { get; set; }
    }
}
