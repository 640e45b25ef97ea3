/*
 * Checks looking up entities by key in the database, for the long-keyed Doc and the string-keyed
 * Note. Each lookup is tried through fsql and select extension forms, sync and async, with one or
 * two type arguments. The tests pin down three rules. A missing key throws a
 * RecordNotExistedException typed like the call. String keys match case-sensitively unless false
 * is passed. Soft-deleted rows, those with a DeleterId, are hidden or counted depending on the
 * form.
 */
using LorvoVio.EntityBase.Extensions.FreeSqlExtension;
using LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension;
using LorvoVio.Utils.Exceptions;

namespace LorvoVio.EntityBase.Tests;

public class EntityByIdTests : DbTest
{
    [Fact]
    public async Task GetEntity_ByLongStringAndGenericKeys()
    {
        var doc = new Doc { Name = "d" };
        fsql.Insert(doc).ExecuteAffrows();
        fsql.Insert(new Note { Id = "AbC", Title = "n" }).ExecuteAffrows();

        Assert.Equal("d", fsql.GetEntity<Doc>(doc.Id).Name);
        Assert.Equal("d", (await fsql.GetEntityAsync<Doc>(doc.Id)).Name);
        Assert.Equal("d", fsql.GetEntity<Doc, long>(doc.Id).Name);
        Assert.Equal("d", (await fsql.Select<Doc>().GetEntityAsync<Doc, long>(doc.Id)).Name);
        Assert.Equal("d", fsql.SelectEntity<Doc>(doc.Id).First().Name);
        Assert.Equal("n", fsql.GetEntity<Note>("AbC").Title);
        Assert.Equal("n", fsql.Select<Note>().GetEntity<Note, string>("AbC").Title);
        // Passing false after a string key turns off case sensitivity, so abc finds the row stored
        // as AbC.
        Assert.Equal("n", (await fsql.Select<Note>().GetEntityAsync("abc", false)).Title);
    }

    [Fact]
    public async Task GetEntity_MissingIdRaisesRecordNotExisted()
    {
        fsql.Insert(new Note { Id = "AbC" }).ExecuteAffrows();
        // The exception type follows the call form: one type argument gives
        // RecordNotExistedException<T>, and two give RecordNotExistedException<T, TKey>. Below,
        // abc misses AbC because the default match is case-sensitive.
        Assert.Throws<RecordNotExistedException<Doc>>(() => fsql.GetEntity<Doc>(9L));
        await Assert.ThrowsAsync<RecordNotExistedException<Doc>>(() => fsql.GetEntityAsync<Doc>(9L));
        Assert.Throws<RecordNotExistedException<Note>>(() => fsql.GetEntity<Note>("abc"));
        Assert.Throws<RecordNotExistedException<Note, string>>(() => fsql.GetEntity<Note, string>("x"));
        Assert.Throws<RecordNotExistedException<Doc, long>>(() => fsql.GetEntity<Doc, long>(9L));
    }

    [Fact]
    public async Task EntityExists_CountsSoftDeletedRowsAsEachFormSays()
    {
        fsql.Insert(new[] { new Note { Id = "Kept" }, new Note { Id = "Gone", DeleterId = "u" } }).ExecuteAffrows();
        var doc = new Doc();
        var deletedDoc = new Doc { DeleterId = "u" };
        fsql.Insert(new List<Doc> { doc, deletedDoc }).ExecuteAffrows();

        Assert.True(fsql.EntityExists<Note>("Kept"));
        Assert.False(fsql.EntityExists<Note>("Gone"));
        Assert.True(fsql.EntityExists<Note>("kept", false));
        Assert.False(fsql.EntityExists<Note>("kept"));
        Assert.False(fsql.EntityExists<Note, string>("Zz"));
        Assert.False(fsql.EntityExists<Doc>(deletedDoc.Id));
        // Unlike the sync form above and IfEntityExistsAsync below, EntityExistsAsync counts the
        // soft-deleted Gone row. The key must still match case-sensitively unless false is passed.
        Assert.True(await fsql.EntityExistsAsync<Note>("Gone"));
        Assert.False(await fsql.EntityExistsAsync<Note>("gone"));
        Assert.True(await fsql.EntityExistsAsync<Note>("gone", false));
        Assert.False(await fsql.Select<Note>().IfEntityExistsAsync("Gone"));
        Assert.True(await fsql.Select<Note>().IfEntityExistsAsync("kept", false));

        Assert.True(fsql.EntityExists<Doc>(doc.Id));
        Assert.True(fsql.EntityExists<Doc, long>(doc.Id));
        Assert.False(fsql.EntityExists<Doc, long>(deletedDoc.Id));
        Assert.False(fsql.EntityExists<Doc>(99L));
        // Doc shows the same split: the deleted row is missing for EntityExists and
        // IfEntityExistsAsync but is found by EntityExistsAsync.
        Assert.True(await fsql.EntityExistsAsync<Doc>(deletedDoc.Id));
        Assert.False(await fsql.EntityExistsAsync<Doc>(99));
        Assert.True(await fsql.EntityExistsAsync<Doc, long>(doc.Id));
        Assert.True(await fsql.Select<Doc>().IfEntityExistsAsync(doc.Id));
        Assert.False(await fsql.Select<Doc>().IfEntityExistsAsync<Doc, long>(deletedDoc.Id));
        Assert.False(await fsql.Select<Doc>().IfEntityExistsAsync(99L));
    }

    [Fact]
    public async Task SoftDeletion_ReturnsDeletedRowOnlyWhenAsked()
    {
        var kept = new Doc();
        var gone = new Doc { DeleterId = "u" };
        fsql.Insert(new[] { kept, gone }).ExecuteAffrows();
        fsql.Insert(new Note { Id = "Gone", DeleterId = "u" }).ExecuteAffrows();

        // GetSoftDeletionEntity returns null for a soft-deleted row, unless true is passed to
        // include deleted rows.
        Assert.Null(fsql.GetSoftDeletionEntity<Doc>(gone.Id));
        Assert.Equal(gone.Id, fsql.GetSoftDeletionEntity<Doc>(gone.Id, true).Id);
        Assert.Null(await fsql.GetSoftDeletionEntityAsync<Doc, long>(gone.Id));
        Assert.NotNull(await fsql.Select<Doc>().GetSoftDeletionEntityAsync(gone.Id, true));
        Assert.NotNull(fsql.SelectSoftDeletionEntity<Doc>(kept.Id).First());
        Assert.Null(fsql.GetSoftDeletionEntity<Note>("Gone"));
        // For the string-keyed Note, the argument after the key sets case sensitivity and the next
        // one includes deleted rows, so only the case-insensitive call reaches Gone.
        Assert.Null(await fsql.GetSoftDeletionEntityAsync<Note>("gone", true, true));
        Assert.NotNull(await fsql.GetSoftDeletionEntityAsync<Note>("gone", false, true));
        // SelectNonDelEntities keeps only rows without a deleter, which here is the single kept
        // Doc.
        Assert.Equal(kept.Id, Assert.Single(fsql.SelectNonDelEntities<Doc>().ToList()).Id);
    }
}
