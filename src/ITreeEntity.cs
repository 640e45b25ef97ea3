/*
 * Tree-node contracts: each has an Id plus a ParentId, nullable for value-type keys and a string
 * otherwise. TSelf is passed on to the base contract.
 */
namespace LorvoVio.EntityBase
{
    public interface ITreeEntity<TKey, TSelf> : ITreeEntityBase<TSelf> where TKey : struct
    {
        TKey Id { get; set; }
        TKey? ParentId { get; set; }
    }
    public interface ITreeEntity<TSelf> : ITreeEntityBase<TSelf>
    {
        string Id { get; set; }
        string ParentId { get; set; }
    }
}
