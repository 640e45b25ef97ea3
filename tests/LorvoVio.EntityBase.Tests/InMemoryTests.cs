/*
 * Exercises in-memory helpers for ordered lists and trees, with no database involved. It covers
 * sorting by display order and key, moving an entity one place and renumbering, sorting every
 * level of a tree, searching and walking trees in pre-order, and pruning matched nodes together
 * with the parents they leave empty. Each call to Tree builds a fresh two-root tree, because
 * several helpers reorder or remove nodes in place.
 */
using LorvoVio.EntityBase.Extensions.EntityExtension;
using LorvoVio.Utils;

namespace LorvoVio.EntityBase.Tests;

public class InMemoryTests
{
    private static string Names(IEnumerable<Node> list) => string.Concat(list.Select(n => n.Name));

    /// <summary>A(2) > [B(2) > D, C(1) > E], F(1); the number is the display order.</summary>
    private static List<Node> Tree()
    {
        var a = new Node { Id = 1, Name = "A", DisplayOrder = 2 };
        var b = new Node { Id = 2, Name = "B", DisplayOrder = 2, Parent = a };
        var c = new Node { Id = 3, Name = "C", Parent = a };
        b.Childs = [new Node { Id = 4, Name = "D", Parent = b }];
        c.Childs = [new Node { Id = 5, Name = "E", Parent = c }];
        a.Childs = [b, c];
        return [a, new Node { Id = 6, Name = "F" }];
    }

    [Fact]
    public void SortEntityList_ByDisplayOrderThenId()
    {
        // The list is sorted by DisplayOrder, then Id: (1, id 2), (2, id 1), (2, id 3).
        // DisplayLocation marks the first item -1, the last 1 and any in between 0.
        var nodes = new List<Node> { new() { Id = 3, DisplayOrder = 2 }, new() { Id = 1, DisplayOrder = 2 }, new() { Id = 2, DisplayOrder = 1 } };
        nodes.SortEntityList();
        Assert.Equal([2L, 1, 3], nodes.Select(n => n.Id));
        Assert.Equal([-1, 0, 1], nodes.Select(n => n.DisplayLocation));
        // Re-sorting after an order change recomputes the locations from the new order.
        nodes[0].DisplayOrder = 2;
        nodes.SortEntityList();
        Assert.Equal([-1, 0, 1], nodes.Select(n => n.DisplayLocation));

        // An existing DisplayLocation is overwritten: b goes from 1 to 0 once it lands in the
        // middle.
        var notes = new List<SortNote> { new() { Id = "b", DisplayLocation = 1 }, new() { Id = "A" }, new() { Id = "c" } };
        notes.SortEntityList(false);
        Assert.Equal("Abc", string.Concat(notes.Select(n => n.Id)));
        Assert.Equal([-1, 0, 1], notes.Select(n => n.DisplayLocation));
        var single = new List<SortNote> { new() };
        single.SortEntityList<SortNote, string>();
        // A list of a single entity gives it location 2, which is distinct from first, middle and
        // last.
        Assert.Equal(2, single[0].DisplayLocation);
    }

    [Fact]
    public void MoveEntityAndResetDisplayOrder_MovesOnePlaceAndRenumbers()
    {
        var nodes = new List<Node> { new() { Id = 1, DisplayOrder = 1 }, new() { Id = 2, DisplayOrder = 2 }, new() { Id = 3, DisplayOrder = 3 } };
        // Moving 3 up swaps it with 2. The orders are then renumbered in steps of 10 by default,
        // giving 10, 20, 30.
        nodes.MoveEntityAndResetDisplayOrder(3L, MovingDirection.Up);
        Assert.Equal([(1L, 10, -1), (3, 20, 0), (2, 30, 1)], nodes.Select(n => (n.Id, n.DisplayOrder, n.DisplayLocation)));
        // The last argument sets the step, here 1. Moving 1 down swaps it with 3.
        nodes.MoveEntityAndResetDisplayOrder<Node, long>(1, MovingDirection.Down, 1);
        Assert.Equal([(3L, 1), (1, 2), (2, 3)], nodes.Select(n => (n.Id, n.DisplayOrder)));
        // Node 2 is already last, so moving it down only renumbers the list with step 5.
        nodes.MoveEntityAndResetDisplayOrder(2L, MovingDirection.Down, 5);
        Assert.Equal([5, 10, 15], nodes.Select(n => n.DisplayOrder));

        var notes = new List<SortNote> { new() { Id = "a", DisplayOrder = 9 }, new() { Id = "B", DisplayOrder = 7 } };
        // An unknown key moves nothing, but the list still comes back sorted by display order with
        // the orders unchanged.
        notes.MoveEntityAndResetDisplayOrder<SortNote>("x", MovingDirection.Up);
        Assert.Equal([("B", 7), ("a", 9)], notes.Select(n => (n.Id, n.DisplayOrder)));
        // With false the key matches case-insensitively, so A finds a and moves it above B before
        // renumbering.
        notes.MoveEntityAndResetDisplayOrder("A", MovingDirection.Up, false);
        Assert.Equal([("a", 10), ("B", 20)], notes.Select(n => (n.Id, n.DisplayOrder)));
    }

    [Fact]
    public void SortTreeEntityList_SortsEveryLevel()
    {
        // At each level, lower display orders come first: F before A, and C before B. C and B get
        // locations -1 and 1, and D, an only child, gets 2.
        var roots = Tree().SortTreeEntityList();
        Assert.Equal("FA", Names(roots));
        Assert.Equal("CB", Names(roots[1].Childs));
        Assert.Equal([-1, 1, 2], new[] { roots[1].Childs[0], roots[1].Childs[1], roots[1].Childs[1].Childs[0] }.Select(n => n.DisplayLocation));
    }

    [Fact]
    public void FindAndWalkTrees()
    {
        var roots = Tree();
        // FindEntity searches the whole subtree below each node, but starting from A it cannot
        // reach F, which is a separate root.
        Assert.Equal("E", roots.FindEntity(5L).Name);
        Assert.Equal("D", roots[0].FindEntity<Node, long>(4).Name);
        Assert.Null(roots[0].FindEntity(6L));
        // FirstEntity and Iterate walk in pre-order: a node, then its children, then its next
        // sibling. So the first even Id is B (2), not D (4).
        Assert.Equal("B", roots.FirstEntity<Node, long>(n => n.Id % 2 == 0).Name);
        // AllEntities still descends into nodes that fail the predicate, which is how D and E are
        // kept while their parents B and C are excluded.
        Assert.Equal("ADE", Names(roots.AllEntities<Node, long>(n => n.Name != "B" && n.Name != "C" && n.Name != "F")));
        Assert.Equal("CE", Names(roots[0].AllEntities<Node, long>(n => n.Id % 2 == 1 && n.Id > 1)));
        var visited = new List<Node>();
        roots.Iterate<Node, long>(visited.Add);
        Assert.Equal("ABDCEF", Names(visited));
        visited.Clear();
        // excludeSelf skips the node the walk starts from but not its descendants.
        roots[0].Iterate<Node, long>(visited.Add, excludeSelf: true);
        Assert.Equal("BDCE", Names(visited));

        var depts = new List<Dept> { new() { Id = "a", Name = "A", Childs = [new() { Id = "b", Name = "B" }] } };
        // String keys match case-sensitively by default, and false lets B find the Dept with Id b.
        Assert.Equal("B", depts.FindEntity("B", false).Name);
        Assert.Null(depts.FindEntity("B"));
        Assert.Equal("B", depts[0].FirstEntity(d => d.Id == "b").Name);
        // Nested entities count too, so A and its child B make 2.
        Assert.Equal(2, depts.AllEntities(d => true).Count);
    }

    [Fact]
    public void RemoveMatchedEntitiesAndEmptyParents_PrunesUpToTheList()
    {
        var roots = Tree();
        // Removing D leaves B empty, so B goes too. C keeps E and stays, and F, which never had
        // children, stays as well.
        roots.RemoveMatchedEntitiesAndEmptyParents<Node, long>(n => n.Name == "D");
        Assert.Equal("AF", Names(roots));
        Assert.Equal("C", Names(roots[0].Childs));
        // Removing E leaves C empty and then A, pruning all the way up to the root list. F is
        // removed as a match in its own right.
        roots.RemoveMatchedEntitiesAndEmptyParents<Node, long>(n => n.Name == "E" || n.Name == "F");
        Assert.Empty(roots);

        var child = new Dept { Name = "B" };
        var depts = new List<Dept> { new() { Name = "A", Childs = [child] }, new() { Name = "C" } };
        child.Parent = depts[0];
        // A is removed once its only child is gone. C has no children either but is kept, because
        // only parents emptied by the removal are pruned.
        depts.RemoveMatchedEntitiesAndEmptyParents(d => d.Name == "B");
        Assert.Equal("C", Assert.Single(depts).Name);
    }
}
