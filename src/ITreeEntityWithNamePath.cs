namespace LorvoVio.EntityBase
{
    /// <summary>
    /// NamePath holds the names along the tree path.
    /// </summary>
    public interface ITreeEntityWithNamePath : IEntityWithName
    {
        string NamePath { get; set; }
    }
    /// <summary>
    /// Tree with value-type keys and a name path.
    /// </summary>
    public interface ITreeEntityWithNamePath<TKey, TSelf> : ITreeEntity<TKey, TSelf>, ITreeEntityWithNamePath where TKey : struct
    {
    }
    /// <summary>
    /// Tree with string keys and a name path.
    /// </summary>
    public interface ITreeEntityWithNamePath<TSelf> : ITreeEntity<TSelf>, ITreeEntityWithNamePath
    {
    }
}
