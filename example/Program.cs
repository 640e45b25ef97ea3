// The library's example: an IFreeSql over a SQLite file in the working folder, one entity on a base class,
// two rows, and what the id and soft-deletion jobs return for them; then a small tree.
using FreeSql;
using FreeSql.DataAnnotations;
using LorvoVio.EntityBase;
using LorvoVio.EntityBase.AuditBaseImplementation;
using LorvoVio.EntityBase.Extensions.FreeSqlExtension;
using LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension;
using LorvoVio.Utils.Exceptions;

// File.Delete does nothing when the file is absent, so each run starts from an empty database
// whose tables the builder's auto sync creates again.
File.Delete("example.db");
// Pooling=false stops Microsoft.Data.Sqlite from keeping the file open in a pool after the
// connection is disposed.
using var fsql = new FreeSqlBuilder()
    .UseConnectionString(DataType.Sqlite, "Data Source=example.db;Pooling=false")
    .UseAutoSyncStructure(true)
    .Build();

var kept = new Book { Title = "Kept", CreatorName = "alice" };
// Only this row is stored with a deleter and a deletion time, so each lookup below can be compared
// on a row with them and a row without them.
var deleted = new Book { Title = "Deleted", DeleterId = "bob", DeletedTime = DateTime.Now };
// The lines below read kept.Id and deleted.Id after this insert; the stub's insert writes a
// database-assigned identity back onto each entity.
fsql.Insert(new[] { kept, deleted }).ExecuteAffrows();
Console.WriteLine($"stored books {kept} and {deleted}");

Console.WriteLine($"GetEntity({kept.Id}): {fsql.GetEntity<Book>(kept.Id).Title}");
Console.WriteLine($"EntityExists({deleted.Id}), a soft-deleted row: {fsql.EntityExists<Book>(deleted.Id)}");
// The ?. and ?? "null" let the line print even when the lookup returns null.
Console.WriteLine($"GetSoftDeletionEntity({deleted.Id}): {fsql.GetSoftDeletionEntity<Book>(deleted.Id)?.Title ?? "null"}");
Console.WriteLine($"GetSoftDeletionEntity({deleted.Id}, getSoftDeletedEntry: true): {fsql.GetSoftDeletionEntity<Book>(deleted.Id, true).Title}");
Console.WriteLine($"SelectNonDelEntities: {string.Join(", ", fsql.SelectNonDelEntities<Book>().ToList().Select(b => b.Title))}");
// The catch expects GetEntity to throw RecordNotExistedException<Book> for a key that has no
// stored row, rather than return null.
try
{
    fsql.GetEntity<Book>(404L);
}
catch (RecordNotExistedException<Book> e)
{
    Console.WriteLine($"GetEntity(404): {e.Message}");
}

// Ids are set here and ParentId links the rows into one tree: Science holds Physics and Biology,
// and Physics holds Optics.
fsql.Insert(new[]
{
    new Shelf { Id = 1, Name = "Science" },
    new Shelf { Id = 2, Name = "Physics", ParentId = 1 },
    new Shelf { Id = 3, Name = "Optics", ParentId = 2 },
    new Shelf { Id = 4, Name = "Biology", ParentId = 1 },
}).ExecuteAffrows();
// Print recurses into Childs and adds two spaces per level; a leaf may have null Childs, which is
// why ?? [] is used. With the rows above nested by ParentId, it prints Science, then Physics,
// Optics and Biology under it.
void Print(IEnumerable<Shelf> shelves, string indent)
{
    foreach (var s in shelves)
    {
        Console.WriteLine($"{indent}{s.Name}");
        Print(s.Childs ?? [], indent + "  ");
    }
}
Console.WriteLine("GetTreeList:");
Print(fsql.GetTreeList<Shelf>(), "  ");
Console.WriteLine("GetSimulateTreeListWithCTEResult (name, level):");
foreach (var row in fsql.GetSimulateTreeListWithCTEResult<Shelf>()) Console.WriteLine($"  {row.Entity.Name}, {row.CTELevel}");

public class Book : FullAuditEntityWithAutoIdKey
{
    public string Title { get; set; }
}

/// <summary>
/// Both navigation properties name ParentId, the column that links a shelf to its parent; the
/// stub's ToTreeList throws for a type that has no Childs property with [Navigate].
/// </summary>
public class Shelf : SortableEntityWithIdKey, ITreeEntity<long, Shelf>
{
    public string Name { get; set; }
    public long? ParentId { get; set; }
    [Navigate(nameof(ParentId))] public Shelf Parent { get; set; }
    [Navigate(nameof(ParentId))] public List<Shelf> Childs { get; set; }
}
