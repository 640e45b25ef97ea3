/*
 * Checks the FreeSql tree query extensions against two trees of the same shape: Node with long ids
 * and Dept with lower-case string ids. The extensions are reached both from IFreeSql and from
 * ISelect. The constructor seeds both trees, and each test runs queries and compares the returned
 * names, paths, levels or joined ids. Sorted compares names as a set, while Names keeps the
 * returned order and is used where sibling order matters.
 */
using FreeSql;
using LorvoVio.EntityBase.Extensions.FreeSqlExtension;
using LorvoVio.EntityBase.Extensions.FreeSqlTypesExtension;

namespace LorvoVio.EntityBase.Tests;

/// <summary>
/// Two trees, one with long keys and one with string keys, each: A(2) > [B(2) > D, C(1, deleted) > E], F(1);
/// the number is the display order.
/// </summary>
public class TreeTests : DbTest
{
    public TreeTests()
    {
        fsql.Insert(new[]
        {
            new Node { Id = 1, Name = "A", DisplayOrder = 2 },
            new Node { Id = 2, Name = "B", ParentId = 1, DisplayOrder = 2 },
            new Node { Id = 3, Name = "C", ParentId = 1, DeleterId = "u" },
            new Node { Id = 4, Name = "D", ParentId = 2 },
            new Node { Id = 5, Name = "E", ParentId = 3 },
            new Node { Id = 6, Name = "F" },
        }).ExecuteAffrows();
        // Dept ids are lower case while names are upper case, so passing "A" shows whether an id
        // lookup is case-sensitive.
        fsql.Insert(new[]
        {
            new Dept { Id = "a", Name = "A", DisplayOrder = 2 },
            new Dept { Id = "b", Name = "B", ParentId = "a", DisplayOrder = 2 },
            new Dept { Id = "c", Name = "C", ParentId = "a", DeleterId = "u" },
            new Dept { Id = "d", Name = "D", ParentId = "b" },
            new Dept { Id = "e", Name = "E", ParentId = "c" },
            new Dept { Id = "f", Name = "F" },
        }).ExecuteAffrows();
    }

    private static string Names<T>(IEnumerable<T> list) where T : IEntityWithName => string.Concat(list.Select(e => e.Name));
    /// <summary>
    /// Sorting the names makes the assertion independent of the order in which the query returns
    /// rows.
    /// </summary>
    private static string Sorted<T>(IEnumerable<T> list) where T : IEntityWithName => string.Concat(list.Select(e => e.Name).Order());

    [Fact]
    public async Task DirectChildren_OfANodeOrTheRoots()
    {
        Assert.Equal("BC", Sorted(fsql.GetDirectChildren<Node>(1L)));
        // A null parent id selects the root rows, A and F.
        Assert.Equal("AF", Sorted(await fsql.GetDirectChildrenAsync<Node, long>(null)));
        Assert.Equal("BC", Sorted(fsql.Select<Node>().SelectDirectChildren<Node, long>(1).ToList()));
        Assert.Equal("B", Sorted(fsql.GetNonDelDirectChildren<Node>(1L)));
        Assert.Equal("B", Sorted(await fsql.Select<Node>().GetNonDelDirectChildrenAsync<Node, long>(1)));
        Assert.Equal("BC", Sorted(await fsql.GetDirectChildrenAsync<Dept>("A", false)));
        // For string keys, an empty id also selects the roots.
        Assert.Equal("AF", Sorted(fsql.GetDirectChildren<Dept>("")));
        Assert.Equal("B", Sorted(await fsql.GetNonDelDirectChildrenAsync<Dept>("a")));
        // Id matching is case-sensitive by default, so "A" finds no parent "a" and the result is
        // empty.
        Assert.Empty(fsql.GetNonDelDirectChildren<Dept>("A"));
    }

    [Fact]
    public async Task SelfAndChildrenRecursive_LeavesDeletedNodesOutUnlessAsked()
    {
        // Deleted C is left out, but its live child E is still returned.
        Assert.Equal("ABDE", Sorted(fsql.GetSelfAndChildrenRecursive<Node>(1L)));
        Assert.Equal("ABCDE", Sorted(await fsql.GetSelfAndChildrenRecursiveAsync<Node, long>(1, getSoftDeletedEntries: true)));
        // maxLevel counts the start row as level 1, so 2 keeps A and its live child B.
        Assert.Equal("AB", Sorted(fsql.Select<Node>().GetSelfAndChildrenRecursive(1L, maxLevel: 2)));
        Assert.Equal("BD", Sorted(fsql.SelectSelfAndChildrenRecursive<Node>(2L).ToList()));
        Assert.Equal("ABDE", Sorted(await fsql.GetSelfAndChildrenRecursiveAsync<Dept>("a")));
        // The expected ABC shows two levels, with deleted C included and the upper-case id matched
        // to "a".
        Assert.Equal("ABC", Sorted(fsql.GetSelfAndChildrenRecursive<Dept>("A", 2, true, false)));
        Assert.Equal("ABDE", Sorted(await fsql.Select<Node>().GetEntityHierarchyAsync<Node, long>(parentId: 1, pathSeparator: " > ")));
        Assert.Equal("ABCDEF", Sorted(await fsql.Select<Dept>().GetEntityHierarchyAsync(null, getSoftDeletedEntries: true)));
        // Unlike GetDirectChildren, this method throws on an empty id instead of treating it as
        // the roots.
        Assert.Throws<ArgumentNullException>(() => fsql.GetSelfAndChildrenRecursive<Dept>(""));
    }

    [Fact]
    public async Task NamePaths_RunFromTheStartRowDown()
    {
        static string Paths<T>(IEnumerable<T> list) where T : ITreeEntityWithNamePath => string.Join(",", list.Select(e => e.NamePath).Order());

        // E's path runs through deleted C, even though C itself is not returned.
        Assert.Equal("A,A/B,A/B/D,A/C/E", Paths(fsql.GetSelfAndChildrenRecursiveWithNamePath<Node>(1L)));
        // With noRootNameInNamePath, the start row's name is dropped from its descendants' paths,
        // but the start row still keeps its own name.
        Assert.Equal("A,B,B/D,C/E", Paths(await fsql.GetSelfAndChildrenRecursiveWithNamePathAsync<Node>(1L, noRootNameInNamePath: true)));
        // With no start id, each root begins its own path, here joined by "-".
        Assert.Equal("A,A-B,A-B-D,A-C-E,F", Paths(await fsql.Select<Node>().GetSelfAndChildrenRecursiveWithNamePathAsync<Node, long>(null, "-")));
        Assert.Equal("B,D", Paths(await fsql.Select<Node>().GetEntityHierarchyWithNamePathAsync<Node, long>(2, noRootNameInNamePath: true)));
        // The separator passed here goes between names, giving "B | D".
        Assert.Equal("B,B | D", Paths(await fsql.Select<Node>().GetEntityHierarchyAsync<Node, long>(2, " | ")));
        Assert.Equal("A,A/B,A/B/D,A/C,A/C/E", Paths(fsql.GetSelfAndChildrenRecursiveWithNamePath<Dept>("a", getSoftDeletedEntries: true)));
        Assert.Equal("A,A/B", Paths(await fsql.GetSelfAndChildrenRecursiveWithNamePathAsync<Dept>("A", maxLevel: 2, idCaseSensitive: false)));
        Assert.Equal("B,B/D", Paths(await fsql.Select<Dept>().GetEntityHierarchyWithNamePathAsync("b")));
    }

    [Fact]
    public async Task TreeList_NestsChildrenInChilds()
    {
        // With deleted C excluded, its child E has no parent in the result and comes back as a
        // root beside A and F.
        var roots = fsql.GetTreeList<Node>();
        Assert.Equal("AEF", Sorted(roots));
        var a = roots.Single(n => n.Name == "A");
        Assert.Equal("B", Names(a.Childs));
        // Parent points at the same object as the enclosing root, not at a copy.
        Assert.Same(a, a.Childs[0].Parent);
        Assert.Equal("D", Names(a.Childs[0].Childs));

        var limited = await fsql.GetTreeListAsync<Node, long>(1, maxLevel: 2, getSoftDeletedEntries: true);
        Assert.Equal("BC", Sorted(Assert.Single(limited).Childs));
        // Beyond maxLevel, Childs stays null instead of becoming an empty list.
        Assert.All(limited[0].Childs, c => Assert.Null(c.Childs));
        var c = Assert.Single(await fsql.Select<Dept>().GetTreeListAsync("C", idCaseSensitive: false, getSoftDeletedEntries: true));
        Assert.Equal(("C", "E"), (c.Name, Names(c.Childs)));
        Assert.Equal("AEF", Sorted(fsql.GetTreeList<Dept>()));
    }

    [Fact]
    public async Task SortableTreeList_SortsSiblingsAndSetsDisplayLocation()
    {
        // Siblings come back in display order, so A and B, which have order 2, come after F and C.
        var roots = await fsql.GetSortableEntityTreeListAsync<Node>(getSoftDeletedEntries: true);
        Assert.Equal("FA", Names(roots));
        Assert.Equal("CB", Names(roots[1].Childs));
        // The expected values are -1 for the first of two siblings, 1 for the second, and 2 for D,
        // B's only child.
        Assert.Equal((-1, 1), (roots[0].DisplayLocation, roots[1].DisplayLocation));
        Assert.Equal((-1, 1, 2), (roots[1].Childs[0].DisplayLocation, roots[1].Childs[1].DisplayLocation, roots[1].Childs[1].Childs[0].DisplayLocation));
        Assert.Equal("FA", Names(fsql.GetSortableEntityTreeList<Node, long>(null, 1)));
        Assert.Equal("CB", Names(Assert.Single(fsql.GetSortableEntityTreeList<Dept>("a", getSoftDeletedEntries: true)).Childs));
        // Starting at "a" without deleted rows, orphaned E is returned at the top level and sorts
        // before A.
        Assert.Equal("EA", Names(await fsql.Select<Dept>().GetSortableEntityTreeListAsync("a")));
    }

    [Fact]
    public async Task SimulateTreeList_PutsEachNodeBeforeItsDescendants()
    {
        // The flat list puts each node before its descendants; E, whose parent is left out,
        // follows D and precedes F.
        Assert.Equal("ABDEF", Names(fsql.GetSimulateTreeList<Node>()));
        Assert.Equal("ABDCE", Names(await fsql.GetSimulateTreeListAsync<Node, long>(1, getSoftDeletedEntries: true)));
        Assert.Equal("ABDEF", Names(await fsql.Select<Dept>().GetSimulateTreeListAsync()));
        Assert.Equal("BD", Names(fsql.GetSimulateTreeList<Dept>("b")));
        // The sortable flat list orders siblings by display order before descending, giving F,
        // then A, then C's branch before B's.
        Assert.Equal("FACEBD", Names(fsql.GetSortableEntitySimulateTreeList<Node>(getSoftDeletedEntries: true)));
        Assert.Equal("ACEBD", Names(await fsql.GetSortableEntitySimulateTreeListAsync<Node, long>(1, getSoftDeletedEntries: true)));
        Assert.Equal("FACEBD", Names(await fsql.GetSortableEntitySimulateTreeListAsync<Dept>(getSoftDeletedEntries: true)));
        Assert.Equal("EABD", Names(fsql.Select<Dept>().GetSortableEntitySimulateTreeList("a")));
    }

    [Fact]
    public async Task SimulateTreeListWithCTEResult_CountsLevelsFromOne()
    {
        static string Levels<T>(IEnumerable<EntityCTEResult<T>> list) where T : IEntityWithName
            => string.Join(",", list.Select(r => r.Entity.Name + r.CTELevel));

        // CTELevel starts at 1 for the start rows, and E keeps level 3 even though its parent C is
        // left out.
        Assert.Equal("A1,B2,D3,E3,F1", Levels(fsql.GetSimulateTreeListWithCTEResult<Node>()));
        Assert.Equal("B1,D2", Levels(await fsql.GetSimulateTreeListWithCTEResultAsync<Node, long>(2)));
        // Passing true here includes deleted C, at level 2.
        Assert.Equal("A1,B2,D3,C2,E3", Levels(await fsql.Select<Node>().GetEntityHierarchyAsync<Node, long>(1, true)));
        Assert.Equal("A1,B2,D3,E3,F1", Levels(fsql.GetSimulateTreeListWithCTEResult<Dept>()));
        Assert.Equal("A1,B2", Levels(await fsql.GetSimulateTreeListWithCTEResultAsync<Dept>("A", 2, idCaseSensitive: false)));
        Assert.Equal("B1,D2", Levels(await fsql.Select<Dept>().GetDownwardCTEResultAsync("B")));
        Assert.Equal("F1,A1,C2,E3,B2,D3", Levels(fsql.GetSortableEntitySimulateTreeListWithCTEResult<Node>(getSoftDeletedEntries: true)));
        Assert.Equal("A1,C2,E3,B2,D3", Levels(await fsql.GetSortableEntitySimulateTreeListWithCTEResultAsync<Node, long>(1, getSoftDeletedEntries: true)));
        Assert.Equal("F1,A1,C2,E3,B2,D3", Levels(await fsql.GetSortableEntitySimulateTreeListWithCTEResultAsync<Dept>(getSoftDeletedEntries: true)));
        // In the sortable form, with C left out, E comes back at level 1 ahead of A.
        Assert.Equal("E1,A1,B2,D3", Levels(fsql.Select<Dept>().GetSortableEntitySimulateTreeListWithCTEResult("a")));
    }

    [Fact]
    public void JoinTreeEntity_KeepsRowsPointingIntoTheSubtree()
    {
        fsql.Insert(new[]
        {
            new Item { NodeId = 2, DeptId = "b" },
            new Item { NodeId = 3, DeptId = "c" },
            new Item { NodeId = 4, DeptId = "d" },
            new Item { NodeId = 5, DeptId = "e" },
            new Item { NodeId = 6, DeptId = "f" },
        }).ExecuteAffrows();
        string Ids(ISelect<Item> select) => string.Join(",", select.ToList().Select(i => i.NodeId).Order());

        // The second argument is raw SQL naming the main table's column, under alias a, that is
        // matched to tree ids; only items in B's subtree, nodes 2 and 4, remain.
        Assert.Equal("2,4", Ids(fsql.Select<Item>().InnerJoinTreeEntity<Item, Node, long>(2, "a.\"NodeId\"")));
        // A null start covers all live rows: item 3 on deleted C drops out, while item 5 on E
        // stays.
        Assert.Equal("2,4,5,6", Ids(fsql.Select<Item>().InnerJoinTreeEntity<Item, Node, long>(null, "a.\"NodeId\"")));
        Assert.Equal("2,4,5", Ids(fsql.Select<Item>().InnerJoinTreeEntity<Item, Dept>("A", "a.\"DeptId\"", idCaseSensitive: false)));
        // The expected list contains item 3, so deleted C is included here.
        Assert.Equal("2,3,4,5", Ids(fsql.Select<Item>().InnerJoinTreeEntity<Item, Dept>("a", "a.\"DeptId\"", "t", true)));
        // A left join keeps every item, whether it matches or not.
        Assert.Equal("2,3,4,5,6", Ids(fsql.Select<Item>().LeftJoinTreeEntity<Item, Node, long>(2, "a.\"NodeId\"")));
        // The joined tree rows sit under the alias qadmin_cte, so a raw filter on that alias
        // counts only the items in B's subtree, 2 and 4.
        Assert.Equal(2, fsql.Select<Item>().LeftJoinTreeEntity<Item, Dept>("b", "a.\"DeptId\"").Where("qadmin_cte.\"Id\" IS NOT NULL").Count());
        // An empty SQL column argument throws ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => fsql.Select<Item>().InnerJoinTreeEntity<Item, Node, long>(1, ""));
        // An empty third argument throws as well.
        Assert.Throws<ArgumentNullException>(() => fsql.Select<Item>().LeftJoinTreeEntity<Item, Dept>("a", "a.\"DeptId\"", ""));
    }
}
