/*
 * Checks a GameObjectPooler built by Engine on a Canvas. The tests cover the holder Awake makes,
 * handing out the queued copy and then new ones, and returning an object to its queue. They also
 * cover copies staying active when auto activation is off, and the null and false answers for an
 * unknown pool.
 */
using Undying;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameObjectPoolerTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every Fact starts from a fresh pooler with one
    /// Bullet copy.
    /// </summary>
    private readonly GameObjectPooler pooler = Engine.Start(true, ("Bullet", 1));
    private Transform Holder => pooler.transform.GetChild(0);

    [Fact]
    public void AwakeFillsAStretchedHolderWithInactiveCopies()
    {
        RectTransform holder = Assert.IsType<RectTransform>(Holder);
        Assert.Equal("Bullet Pool", holder.gameObject.name);
        // Anchors from (0,0) to (1,1) stretch the holder over its parent.
        Assert.Equal((Vector2.zero, Vector2.one), (holder.anchorMin, holder.anchorMax));
        Assert.True(holder.gameObject.GetComponent<LayoutElement>().ignoreLayout);
        Assert.Equal(1, holder.childCount);
        GameObject copy = holder.GetChild(0).gameObject;
        Assert.Equal(("Bullet (Inactive)", false), (copy.name, copy.activeSelf));
    }

    [Fact]
    public void GetPooledObjectHandsOutTheQueuedCopyThenMakesMore()
    {
        GameObject queued = Holder.GetChild(0).gameObject;
        Assert.Same(queued, pooler.GetPooledObject("Bullet"));
        // The one queued copy is already taken, so this request has to make another.
        GameObject extra = pooler.GetPooledObject("Bullet");
        Assert.NotSame(queued, extra);
        Assert.Equal(("Bullet", "Bullet", true, true), (queued.name, extra.name, queued.activeSelf, extra.activeSelf));
        Assert.Same(Holder, extra.transform.parent);
    }

    [Fact]
    public void ReturnToPoolDeactivatesAndRequeuesUnderTheHolder()
    {
        GameObject taken = pooler.GetPooledObject("Bullet");
        // Moved out first so that the next checks show ReturnToPool puts it back under the holder.
        taken.transform.SetParent(null, false);
        Assert.True(pooler.ReturnToPool(taken, "Bullet"));
        Assert.Equal(("Bullet (Inactive)", false), (taken.name, taken.activeSelf));
        Assert.Same(Holder, taken.transform.parent);
        Assert.Same(taken, pooler.GetPooledObject("Bullet"));
    }

    [Fact]
    public void KeepActiveLeavesPooledAndExtraCopiesActive()
    {
        GameObjectPooler keepActive = Engine.Start(false, ("Orb", 1));
        Assert.True(keepActive.GetPooledObject("Orb").activeSelf);
        Assert.True(keepActive.GetPooledObject("Orb").activeSelf);
    }

    [Fact]
    public void UnknownPoolGivesNullAndLeavesAReturnedObjectAlone()
    {
        GameObject stray = new GameObject("Stray");
        Assert.Null(pooler.GetPooledObject("Missing"));
        Assert.False(pooler.ReturnToPool(stray, "Missing"));
        Assert.Equal(("Stray", true, null), (stray.name, stray.activeSelf, stray.transform.parent));
    }
}
