// The library's example: an IFreeSql over a SQLite file in the working folder, one entity on a base class,
// two rows, and what the id and soft-deletion jobs return for them.
using FreeSql;
using LorvoVio.EntityBase.AuditBaseImplementation;
using LorvoVio.EntityBase.Extensions.FreeSqlExtension;
using LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension;
using LorvoVio.Utils.Exceptions;

File.Delete("example.db");
using var fsql = new FreeSqlBuilder()
    .UseConnectionString(DataType.Sqlite, "Data Source=example.db;Pooling=false")
    .UseAutoSyncStructure(true)
    .Build();

var kept = new Book { Title = "Kept", CreatorName = "alice" };
var deleted = new Book { Title = "Deleted", DeleterId = "bob", DeletedTime = DateTime.Now };
fsql.Insert(new[] { kept, deleted }).ExecuteAffrows();
Console.WriteLine($"stored books {kept} and {deleted}");

Console.WriteLine($"GetEntity({kept.Id}): {fsql.GetEntity<Book>(kept.Id).Title}");
Console.WriteLine($"EntityExists({deleted.Id}), a soft-deleted row: {fsql.EntityExists<Book>(deleted.Id)}");
Console.WriteLine($"GetSoftDeletionEntity({deleted.Id}): {fsql.GetSoftDeletionEntity<Book>(deleted.Id)?.Title ?? "null"}");
Console.WriteLine($"GetSoftDeletionEntity({deleted.Id}, getSoftDeletedEntry: true): {fsql.GetSoftDeletionEntity<Book>(deleted.Id, true).Title}");
Console.WriteLine($"SelectNonDelEntities: {string.Join(", ", fsql.SelectNonDelEntities<Book>().ToList().Select(b => b.Title))}");
try
{
    fsql.GetEntity<Book>(404L);
}
catch (RecordNotExistedException<Book> e)
{
    Console.WriteLine($"GetEntity(404): {e.Message}");
}

public class Book : FullAuditEntityWithAutoIdKey
{
    public string Title { get; set; }
}
