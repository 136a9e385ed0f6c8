/*
 * Checks Snapshot, which records whether each of a list of components is expanded, answers for
 * components it lists and gives false for others, and round-trips that record through a Reorder
 * component; it also checks that a Reorder leaves its GameObject on Awake.
 */
using ALSARIX.Reorder;
using AntiCheatTools.Utils;
using UnityEngine;
using Xunit;

public class ReorderTests
{
    static readonly Component First = new KeyGenerator(), Second = new Reorder(), Unlisted = new KeyGenerator();

    [Fact]
    public void SnapshotRecordsWhichComponentsAreExpanded()
    {
        // First is listed at index 0 with true and at index 2 with false, yet reads as expanded;
        // the fourth flag has no component, and Length follows the three components.
        var snapshot = new Snapshot(new[] { First, Second, First }, new[] { true, false, false, true });
        Assert.Equal(3, snapshot.Length);
        Assert.True(snapshot.IsComponentExpanded(First));
        Assert.False(snapshot.IsComponentExpanded(Second));
        Assert.False(snapshot.IsComponentExpanded(Unlisted));

        var allExpanded = new Snapshot(new[] { First, Second }, true);
        Assert.True(allExpanded.IsComponentExpanded(Second));
        Assert.False(allExpanded.IsComponentExpanded(Unlisted));
    }

    [Fact]
    public void SnapshotCopiesIntoAReorderAndBack()
    {
        var reorder = new GameObject().AddComponent<Reorder>();
        new Snapshot(new[] { First, Second }, new[] { false, true }).CopyTo(reorder);
        var readBack = new Snapshot(reorder);
        Assert.Equal(2, readBack.Length);
        Assert.False(readBack.IsComponentExpanded(First));
        Assert.True(readBack.IsComponentExpanded(Second));
    }

    [Fact]
    public void ReorderRemovesItselfWhenPlayStarts()
    {
        var gameObject = new GameObject();
        gameObject.AddComponent<Reorder>();
        // Awake ran inside AddComponent and took the Reorder off again.
        Assert.Null(gameObject.GetComponent<Reorder>());
    }
}
