/*
 * Supplies the xUnit test base and the entity types for the tree and entity-base tests. Each test
 * class derives from DbTest, and xUnit builds a new instance for every test, so each test gets its
 * own in-memory SQLite database, which is disposed afterwards. Test parallelization is switched
 * off for the whole assembly. Node and Dept form trees through ParentId with Parent and Childs
 * navigations, and Item rows point into both trees.
 */
using FreeSql;
using FreeSql.DataAnnotations;
using LorvoVio.EntityBase;
using LorvoVio.EntityBase.AuditBaseImplementation;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorvoVio.EntityBase.Tests;

/// <summary>A database of a test's own.</summary>
public abstract class DbTest : IDisposable
{
    /// <summary>
    /// UseAutoSyncStructure creates each entity's table the first time it is used, so a test can
    /// insert straight into an empty database.
    /// </summary>
    protected readonly IFreeSql fsql = new FreeSqlBuilder()
        .UseConnectionString(DataType.Sqlite, "Data Source=:memory:")
        .UseAutoSyncStructure(true)
        .Build();

    public void Dispose() => fsql.Dispose();
}

public class Doc : FullAuditEntityWithAutoIdKey
{
    public string Name { get; set; }
}

public class Note : SoftDeletionEntityWithUUIDKey
{
    public string Title { get; set; }
}

public class SortDoc : SortableFullAuditEntityWithAutoIdKey<long>
{
    public string Name { get; set; }
}

public class SortNote : SortableSoftDeletionEntityWithUUIDKey, IEntityWithDisplayLocation
{
    /// <summary>
    /// An ignored column has no table column, so the value lives only in memory and is filled by
    /// the query code.
    /// </summary>
    [Column(IsIgnore = true)]
    public int DisplayLocation { get; set; }
}

/// <summary>Tree with long keys that the test sets.</summary>
public class Node : SortableSoftDeletionEntityWithIdKey, ITreeEntityWithNamePath<long, Node>, IEntityWithDisplayLocation
{
    public string Name { get; set; }
    public long? ParentId { get; set; }
    [Column(IsIgnore = true)] public string NamePath { get; set; }
    [Column(IsIgnore = true)] public int DisplayLocation { get; set; }
    /// <summary>
    /// Parent and Childs both navigate through ParentId, one upward and one downward.
    /// </summary>
    [Navigate(nameof(ParentId))] public Node Parent { get; set; }
    [Navigate(nameof(ParentId))] public List<Node> Childs { get; set; }
}

/// <summary>Tree with string keys.</summary>
public class Dept : SortableSoftDeletionEntityWithUUIDKey, ITreeEntityWithNamePath<Dept>
{
    public string Name { get; set; }
    public string ParentId { get; set; }
    [Column(IsIgnore = true)] public string NamePath { get; set; }
    [Navigate(nameof(ParentId))] public Dept Parent { get; set; }
    [Navigate(nameof(ParentId))] public List<Dept> Childs { get; set; }
}

/// <summary>Rows that point into the trees.</summary>
public class Item : EntityWithAutoIdKey
{
    public long NodeId { get; set; }
    public string DeptId { get; set; }
}

/// <summary>Sortable, audited, with a string key.</summary>
public class Memo : SortableFullAuditEntityWithUUIDKey
{
}
