/*
 * Exercises the entity base classes, both through the database provided by DbTest as fsql and in
 * memory. It covers insert, read and update round trips, the creator, updater and deleter
 * descriptions, the time-kind and date-format settings of EntityHelper, string trimming and
 * walking up and down a tree. The tests that change EntityHelper settings restore them in finally
 * blocks, because those settings are static and would otherwise carry into other tests.
 */
using LorvoVio.EntityBase.Extensions.More;

namespace LorvoVio.EntityBase.Tests;

public class EntityBaseTests : DbTest
{
    [Fact]
    public void BaseClasses_AreStoredAndReadBack()
    {
        var doc = new Doc { Name = "a", CreatorId = "u1", CreatorName = "alice" };
        var note = new Note { Title = "n" };
        fsql.Insert(doc).ExecuteAffrows();
        fsql.Insert(note).ExecuteAffrows();
        var sortDoc = new SortDoc { Name = "s" };
        // ExecuteIdentity returns the new identity. It is also 1, since SortDoc has a table of its
        // own.
        Assert.Equal(1, fsql.Insert(sortDoc).ExecuteIdentity());
        fsql.Insert(new SortNote { DisplayOrder = 5 }).ExecuteAffrows();

        // Insert writes the generated keys back to the entities: Doc gets identity 1 as the first
        // row of its table, and Note gets a 32-character string key. ToString of either entity
        // gives its Id as text.
        Assert.Equal(1, doc.Id);
        Assert.Equal(32, note.Id.Length);
        Assert.Equal(doc.Id.ToString(), doc.ToString());
        Assert.Equal(note.Id, note.ToString());
        var read = fsql.Select<Doc>().First();
        Assert.Equal("a", read.Name);
        // CreatorName is set before the insert but reads back as null, so the test expects it not
        // to be stored, while Name and CreatorId are.
        Assert.Null(read.CreatorName);
        // The times are compared within 1 ms to allow for precision lost on the way through the
        // database.
        Assert.Equal(doc.CreatedTime, read.CreatedTime, TimeSpan.FromMilliseconds(1));
        Assert.Equal("n", fsql.Select<Note>().First().Title);
        Assert.Equal(5, fsql.Select<SortNote>().First().DisplayOrder);

        read.Name = "b";
        read.CreatorId = "u2";
        read.CreatedTime = read.CreatedTime.AddDays(-1);
        // SetSource passes the whole entity, yet the checks below expect only Name to change:
        // CreatorId stays u1 and CreatedTime keeps its insert value.
        Assert.Equal(1, fsql.Update<Doc>().SetSource(read).ExecuteAffrows());
        var updated = fsql.Select<Doc>().First();
        Assert.Equal(("b", "u1"), (updated.Name, updated.CreatorId));
        Assert.Equal(doc.CreatedTime, updated.CreatedTime, TimeSpan.FromMilliseconds(1));
    }

    [Fact]
    public void Descriptions_JoinNameAndTime()
    {
        var time = new DateTime(2024, 1, 2, 3, 4, 5);
        var doc = new Doc { CreatorName = "alice", CreatedTime = time };
        // CreatedDesc joins CreatorName and CreatedTime with @, with the time in the yyyy-MM-dd
        // HH:mm:ss format. With no updater or deleter set, the other two descriptions are null.
        Assert.Equal("alice@2024-01-02 03:04:05", doc.CreatedDesc);
        Assert.Null(doc.UpdatedDesc);
        Assert.Null(doc.DeletedDesc);
        doc.UpdaterName = "bob";
        doc.UpdatedTime = time;
        // An empty DeleterId still counts as not deleted, so DeletedDesc stays null.
        doc.DeleterId = "";
        Assert.Equal("bob@2024-01-02 03:04:05", doc.UpdatedDesc);
        Assert.Null(doc.DeletedDesc);
        doc.DeleterId = "u3";
        // Once DeleterId is set, DeletedDesc is @ alone, because neither a deleter name nor a
        // deletion time is set. SortDoc shows the same result with a numeric DeleterId of 7.
        Assert.Equal("@", doc.DeletedDesc);
        Assert.Equal("@", new SortDoc { DeleterId = 7 }.DeletedDesc);
    }

    [Fact]
    public void EntityTime_FollowsKindAndReset()
    {
        try
        {
            // Entity times default to Local kind. Switching EntityDateTimeKind to Utc changes both
            // NowForEntity and TodayForEntity. LocalToEntity then converts a local time to UTC,
            // and EntityToLocal converts it back.
            Assert.Equal(DateTimeKind.Local, EntityHelper.NowForEntity.Kind);
            EntityHelper.EntityDateTimeKind = DateTimeKind.Utc;
            Assert.Equal(DateTimeKind.Utc, EntityHelper.NowForEntity.Kind);
            Assert.Equal(DateTime.UtcNow.Date, EntityHelper.TodayForEntity);
            var local = new DateTime(2024, 6, 1, 12, 0, 0, DateTimeKind.Local);
            Assert.Equal(local.ToUniversalTime(), local.LocalToEntity());
            Assert.Equal(local, local.LocalToEntity().EntityToLocal());

            // With the reset flag on, NowForEntity still holds the UTC clock reading but is
            // labelled Local, and so is the output of LocalToEntity.
            EntityHelper.ResetEntityUTCDateTimeKindToLocal = true;
            var now = EntityHelper.NowForEntity;
            Assert.Equal(DateTimeKind.Local, now.Kind);
            Assert.Equal(DateTime.UtcNow, now, TimeSpan.FromSeconds(5));
            Assert.Equal(DateTimeKind.Local, local.LocalToEntity().Kind);

            // The Unspecified kind carries through TodayForEntity and LocalToEntity. EntityToLocal
            // on a nullable value gives Local, and a null DateTime? passes through as null.
            EntityHelper.EntityDateTimeKind = DateTimeKind.Unspecified;
            Assert.Equal(DateTimeKind.Unspecified, EntityHelper.TodayForEntity.Kind);
            Assert.Equal(DateTimeKind.Unspecified, local.LocalToEntity().Kind);
            Assert.Equal(DateTimeKind.Local, ((DateTime?)local).EntityToLocal()!.Value.Kind);
            Assert.Null(((DateTime?)null).LocalToEntity());
        }
        finally
        {
            // These settings are static, so they go back to the Local, no-reset state that the
            // first assertion relies on.
            EntityHelper.EntityDateTimeKind = DateTimeKind.Local;
            EntityHelper.ResetEntityUTCDateTimeKindToLocal = false;
        }
    }

    [Fact]
    public void DateTimeFormats_FallBackToTheDayFormat()
    {
        try
        {
            // Setting only the day format derives the other two formats by appending HH:mm:ss and
            // HH:mm:ss.fff. An explicit DayTime format overrides that, and an empty day format
            // falls back to yyyy-MM-dd.
            EntityHelper.DateTimeFormatString_Day = "dd/MM/yyyy";
            Assert.Equal("dd/MM/yyyy HH:mm:ss", EntityHelper.DateTimeFormatString_DayTime);
            Assert.Equal("dd/MM/yyyy HH:mm:ss.fff", EntityHelper.DateTimeFormatString_DayTimeIncludingMs);
            EntityHelper.DateTimeFormatString_DayTime = "HH:mm";
            Assert.Equal("HH:mm", EntityHelper.DateTimeFormatString_DayTime);
            EntityHelper.DateTimeFormatString_Day = "";
            Assert.Equal("yyyy-MM-dd", EntityHelper.DateTimeFormatString_Day);
        }
        finally
        {
            EntityHelper.DateTimeFormatString_Day = null;
            EntityHelper.DateTimeFormatString_DayTime = null;
        }
    }

    [Fact]
    public void TrimStringValues_TrimsWritableStrings()
    {
        // Trimming removes the outer spaces but keeps the inner one, and a null string stays null
        // rather than becoming empty.
        var node = new Node { Name = "  a b ", NamePath = null, Id = 3 };
        ((IEntity)node).TrimStringValues();
        Assert.Equal("a b", node.Name);
        Assert.Null(node.NamePath);
        var doc = new Doc { Name = " x" };
        ((IEntity)doc).TrimStringValues();
        Assert.Equal("x", doc.Name);
        // UpdatedDesc is built from other fields and is not touched by trimming, so it stays null.
        Assert.Null(doc.UpdatedDesc);
    }

    [Fact]
    public void TopMostParentAndBottomMostLastChild()
    {
        var root = new Node { Id = 1 };
        var child = new Node { Id = 2, Parent = root };
        var last = new Node { Id = 3, Parent = root };
        var grandChild = new Node { Id = 4, Parent = last };
        root.Childs = [child, last];
        last.Childs = [grandChild];
        ITreeEntityBase<Node> leaf = grandChild, top = root;
        // GetTopMostParent follows Parent links up to the root and gives null for a node that has
        // no parent. GetBottomMostLastChild keeps taking the last child (root, then last, then
        // grandChild) and gives null for a leaf.
        Assert.Same(root, leaf.GetTopMostParent());
        Assert.Null(top.GetTopMostParent());
        Assert.Same(grandChild, top.GetBottomMostLastChild());
        Assert.Null(leaf.GetBottomMostLastChild());
    }
}
