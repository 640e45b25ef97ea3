/*
 * Tests the query, update and insert helpers against the database. It covers ordering by display
 * order, key and creation time, parsing order-by text, and writing only display orders. It also
 * covers combining conditions with AND or OR across up to five tables, parameterized and
 * non-parameterized insert and update builders, and quoting SQL names under the CodeFirst case
 * settings.
 */
using FreeSql;
using LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension;
using LorvoVio.EntityBase.Extensions.More;

namespace LorvoVio.EntityBase.Tests;

public class QueryBuilderTests : DbTest
{
    private static string Ids<T>(IEnumerable<T> list) where T : IEntityWithIdKey<string> => string.Concat(list.Select(e => e.Id));

    private void SeedMemos()
    {
        // In the seed data, c and b share creation time t0 and a is a day later. a and c share
        // display order 1, and b has 0, so each ordering rule shows up in the result.
        var t0 = new DateTime(2024, 1, 1);
        fsql.Insert(new[]
        {
            new Memo { Id = "c", DisplayOrder = 1, CreatedTime = t0 },
            new Memo { Id = "a", DisplayOrder = 1, CreatedTime = t0.AddDays(1) },
            new Memo { Id = "b", DisplayOrder = 0, CreatedTime = t0 },
        }).ExecuteAffrows();
    }

    [Fact]
    public void OrderByEntity_DisplayOrderThenId()
    {
        SeedMemos();
        // Display order puts b (0) first, then Id orders a before c. With true, the tied a and c
        // come out as c, then a.
        Assert.Equal("bac", Ids(fsql.Select<Memo>().OrderByEntity<Memo, string>().ToList()));
        Assert.Equal("bca", Ids(fsql.Select<Memo>().OrderByEntity<Memo, string>(true).ToList()));
        fsql.Insert(new[] { new Node { Id = 2, DisplayOrder = 5 }, new Node { Id = 1, DisplayOrder = 5 }, new Node { Id = 3, DisplayOrder = 4 } }).ExecuteAffrows();
        // Node, with its long key, sorts the same way: (4, id 3), (5, id 1), (5, id 2).
        Assert.Equal([3L, 1, 2], fsql.Select<Node>().OrderByEntity().ToList().Select(n => n.Id));
    }

    [Fact]
    public void SetDefaultOrderBy_SkipsExcludedFields()
    {
        SeedMemos();
        // The expected results fit display order ascending, then creation time descending, then Id
        // descending. Excluding DisplayOrder leaves a (the newest) first, then c and b, which tie
        // on time and go by Id descending. Excluding both fields leaves cba by Id.
        Assert.Equal("bac", Ids(fsql.Select<Memo>().SetDefaultOrderBy<Memo, string>().ToList()));
        Assert.Equal("bca", Ids(fsql.Select<Memo>().SetDefaultOrderBy<Memo, string>(false).ToList()));
        // An exclusion matches a field whatever its alias prefix, its brackets, backticks or
        // double quotes, its letter case or a trailing direction.
        Assert.Equal("cba", Ids(fsql.Select<Memo>().SetDefaultOrderBy<Memo, string>(excludeSortFields: "a.[DisplayOrder] desc, `createdtime`").ToList()));
        Assert.Equal("acb", Ids(fsql.Select<Memo>().SetDefaultOrderBy<Memo, string>(excludeSortFields: "t.\"displayorder\"").ToList()));

        // An identity key stands for the creation time: Doc is ordered by Id alone.
        var docs = new[] { new Doc { CreatedTime = new DateTime(2030, 1, 1) }, new Doc { CreatedTime = new DateTime(2020, 1, 1) } };
        fsql.Insert(docs).ExecuteAffrows();
        Assert.Equal([2L, 1], fsql.Select<Doc>().SetDefaultOrderBy<Doc>().ToList().Select(d => d.Id));
    }

    [Fact]
    public void SetOrderBy_FieldsAliasesAndDirections()
    {
        SeedMemos();
        // A single direction applies to the first field only. DisplayOrder descending puts a and c
        // first, and Id, with no direction of its own, goes ascending.
        Assert.Equal("acb", Ids(fsql.Select<Memo>().SetOrderBy("DisplayOrder,Id", "desc").ToList()));
        // A direction written in the field text wins over the list: asc keeps DisplayOrder
        // ascending, and Id takes DESC, giving b, c, a. The t-1 prefix and the brackets do not
        // stop the fields from being found.
        Assert.Equal("bca", Ids(fsql.Select<Memo>().SetOrderBy("t-1.DisplayOrder asc,[Id]", "desc, DESC").ToList()));
        // The unknown word x counts as ascending, and the empty entry between the commas is
        // skipped.
        Assert.Equal("bac", Ids(fsql.Select<Memo>().SetOrderBy("a.'DisplayOrder' x, ,a.Id").ToList()));
        // Null adds no ordering, and the inline desc wins over the asc passed beside it.
        Assert.Equal("cba", Ids(fsql.Select<Memo>().SetOrderBy(null).SetOrderBy("\"Id\" desc", "asc").ToList()));
        fsql.CodeFirst.IsSyncStructureToUpper = true;
        // With upper-case names switched on, the fields are still found. The empty first direction
        // leaves DisplayOrder ascending, and Id takes desc.
        Assert.Equal("bca", Ids(fsql.Select<Memo>().SetOrderBy("DisplayOrder,Id", ",desc").ToList()));
    }

    [Fact]
    public async Task UpdateDisplayOrder_WritesOnlyDisplayOrder()
    {
        var nodes = new[] { new Node { Id = 1, Name = "A" }, new Node { Id = 2, Name = "B" } };
        fsql.Insert(nodes).ExecuteAffrows();
        nodes[0].DisplayOrder = 20;
        nodes[1].DisplayOrder = 10;
        nodes[1].Name = "changed";
        // Only DisplayOrder is written, so B's changed Name is not saved. The returned count is
        // the number of rows affected.
        Assert.Equal(2, fsql.Update<Node>().UpdateDisplayOrder(nodes));
        nodes[0].DisplayOrder = 30;
        // Node 9 has no row, so only one of the two entities is counted.
        Assert.Equal(1, await fsql.Update<Node>().UpdateDisplayOrderAsync(new[] { nodes[0], new Node { Id = 9 } }));
        Assert.Equal([(1L, "A", 30), (2, "B", 10)], fsql.Select<Node>().OrderBy(n => n.Id).ToList().Select(n => (n.Id, n.Name, n.DisplayOrder)));
    }

    [Fact]
    public void WhereAllAndWhereAny_CombineConditions()
    {
        fsql.Insert(new[] { new Doc { Name = "a" }, new Doc { Name = "b" }, new Doc { Name = "c" } }).ExecuteAffrows();
        string Names(ISelect<Doc> select) => string.Concat(select.ToList().Select(d => d.Name).Order());

        // WhereAll joins its conditions with AND: Name not a and Id below 3 leaves b. WhereAny
        // joins them with OR: a, or Id 3, gives a and c.
        Assert.Equal("b", Names(fsql.Select<Doc>().WhereAll(d => d.Name != "a", d => d.Id < 3)));
        Assert.Equal("ac", Names(fsql.Select<Doc>().WhereAny(d => d.Name == "a", d => d.Id == 3)));
        // Passing no conditions, or an If form given false, adds no filter, so all three rows come
        // back.
        Assert.Equal("abc", Names(fsql.Select<Doc>().WhereAll().WhereAny<Doc>()));
        Assert.Equal("abc", Names(fsql.Select<Doc>().WhereAllIf(false, d => d.Name == "a").WhereAnyIf(false, d => d.Name == "a")));
        Assert.Equal("a", Names(fsql.Select<Doc>().WhereAllIf(true, d => d.Name == "a")));
        Assert.Equal("ab", Names(fsql.Select<Doc>().WhereAnyIf(true, d => d.Name == "a", d => d.Name == "b")));
    }

    [Fact]
    public void WhereAllAndWhereAny_OverSeveralTables()
    {
        fsql.Insert(new[] { new Node { Id = 1, Name = "A" }, new Node { Id = 2, Name = "B" } }).ExecuteAffrows();
        fsql.Insert(new[] { new Item { NodeId = 1, DeptId = "x" }, new Item { NodeId = 2, DeptId = "y" } }).ExecuteAffrows();
        fsql.Insert(new Note { Id = "x", Title = "X" }).ExecuteAffrows();
        fsql.Insert(new Doc { Name = "d" }).ExecuteAffrows();
        fsql.Insert(new Memo { Id = "m" }).ExecuteAffrows();
        string NodeIds(ISelect<Item> select) => string.Join(",", select.ToList().Select(i => i.NodeId).Order());

        // Each extra type argument brings in another table. The results fit an Item row being kept
        // when some row of each added table satisfies the combined condition.
        Assert.Equal("2", NodeIds(fsql.Select<Item>().WhereAll<Item, Node>((i, n) => i.NodeId == n.Id, (i, n) => n.Name == "B")));
        Assert.Equal("1,2", NodeIds(fsql.Select<Item>().WhereAny<Item, Node>((i, n) => i.NodeId == n.Id && n.Name == "B", (i, n) => i.NodeId == n.Id && n.Id == 1)));
        // A condition on Note alone is not tied to Item. Both items pass because note X exists,
        // and none pass when no note is titled Y.
        Assert.Equal("1,2", NodeIds(fsql.Select<Item>().WhereAll<Item, Note>(n => n.Title == "X")));
        Assert.Equal("", NodeIds(fsql.Select<Item>().WhereAnyIf<Item, Note>(true, n => n.Title == "Y")));
        // Only item 1 has a DeptId (x) that matches a Note key, so the three- to five-table forms
        // keep item 1 alone.
        Assert.Equal("1", NodeIds(fsql.Select<Item>().WhereAll<Item, Node, Note>((i, n, t) => i.NodeId == n.Id && i.DeptId == t.Id)));
        Assert.Equal("1", NodeIds(fsql.Select<Item>().WhereAllIf<Item, Node, Note, Doc>(true, (i, n, t, d) => i.NodeId == n.Id && i.DeptId == t.Id, (i, n, t, d) => d.Name == "d")));
        Assert.Equal("1", NodeIds(fsql.Select<Item>().WhereAny<Item, Node, Note, Doc, Memo>((i, n, t, d, m) => i.NodeId == n.Id && i.DeptId == t.Id && m.Id == "m")));
        // Neither condition can be met, so WhereAnyIf with true filters out every item.
        Assert.Equal("", NodeIds(fsql.Select<Item>().WhereAnyIf<Item, Node, Note, Doc, Memo>(true, (i, n, t, d, m) => m.Id == "z", (i, n, t, d, m) => d.Name == "z")));
    }

    [Fact]
    public void InsertAndUpdateBuilders_ReachTheDatabase()
    {
        fsql.InsertParamized(new Doc { Name = "one" }).ExecuteAffrows();
        fsql.InsertNonParamized(new[] { new Doc { Name = "two" } }).ExecuteAffrows();
        fsql.InsertParamized(new List<Doc> { new Doc { Name = "it's" } }).ExecuteAffrows();
        fsql.InsertNonParamized(new[] { "four", "five" }.Select(n => new Doc { Name = n })).ExecuteAffrows();
        List<string> Names() => fsql.Select<Doc>().OrderBy(d => d.Id).ToList().ConvertAll(d => d.Name);
        Assert.Equal(["one", "two", "it's", "four", "five"], Names());

        var docs = fsql.Select<Doc>().OrderBy(d => d.Id).ToList();
        docs.ForEach(d => d.Name += "!");
        // A key passed to the builder limits the update to that row, even though SetSource gets
        // all five entities, so only Id 2 becomes two!.
        Assert.Equal(1, fsql.UpdateParamized<Doc>(2L).SetSource(docs).ExecuteAffrows());
        // Passing an entity limits the update to that entity's row, giving it's!. With no
        // argument, SetSource of a single entity updates just four!.
        Assert.Equal(1, fsql.UpdateNonParamized<Doc>(docs[2]).SetSource(docs).ExecuteAffrows());
        Assert.Equal(1, fsql.UpdateParamized<Doc>().SetSource(docs[3]).ExecuteAffrows());
        Assert.Equal(["one", "two!", "it's!", "four!", "five"], Names());
        // With no key or entity, SetSource of the whole list writes all five rows, so one and five
        // take their edited names too.
        Assert.Equal(5, fsql.UpdateNonParamized<Doc>().SetSource(docs).ExecuteAffrows());
        Assert.Equal("five!", Names()[4]);
    }

    [Fact]
    public void SqlNames_FollowCodeFirstCase()
    {
        // QuoteSqlName wraps the name in double quotes and sets its case to follow the CodeFirst
        // setting: lower case, then upper case once that flag is set as well.
        Assert.Equal("\"DisplayOrder\"", fsql.QuoteSqlName("DisplayOrder"));
        fsql.CodeFirst.IsSyncStructureToLower = true;
        Assert.Equal("\"displayorder\"", fsql.QuoteSqlName("DisplayOrder"));
        fsql.CodeFirst.IsSyncStructureToUpper = true;
        Assert.Equal("\"DISPLAYORDER\"", fsql.QuoteSqlName("DisplayOrder"));
        // The other helpers remove the quotes and add the @ parameter prefix. An empty name stays
        // empty, and null passes through as null.
        Assert.Equal("DisplayOrder", fsql.TrimQuoteSqlName("\"DisplayOrder\""));
        Assert.Equal("@id", fsql.QuoteParamterName("id"));
        Assert.Equal("", fsql.QuoteSqlName(""));
        Assert.Null(fsql.TrimQuoteSqlName(null));
        Assert.Null(fsql.QuoteParamterName(null));
    }
}
