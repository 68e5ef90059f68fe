// Pools: EasyObjectPool, SuperObjectPool (SinglePool), ListPool and ObjectPool handing objects out and back.
using System.Collections.Generic;
using Xunit;

public class PoolTests : World
{
    class Thing
    {
    }

    [Fact]
    public void Pools_ReuseObjectsClearEachOnceAndHandBackEmptyLists()
    {
        var cleared = new List<object>();
        var easy = new EasyObjectPool<Thing>(() => new Thing(), cleared.Add);
        // Both come from the factory; pushing a back and getting again returns that same instance.
        Thing a = easy.Get(), b = easy.Get();
        easy.PushBack(a);
        Assert.Same(a, easy.Get());
        // This Thing was never handed out by the pool. Clear passes only a and b to the clear
        // callback, each once and in creation order, even though b was still out.
        easy.PushBack(new Thing());
        easy.Clear();
        Assert.Equal(new object[] { a, b }, cleared);

        cleared.Clear();
        // SuperObjectPool keeps one pool per type. Remove clears c and d once each, and a later
        // Get for that type throws KeyNotFoundException.
        SuperObjectPool.Create<Thing>(() => new Thing(), cleared.Add);
        var c = SuperObjectPool.Get<Thing>();
        SuperObjectPool.Push(c);
        Assert.Same(c, SuperObjectPool.Get<Thing>());
        var d = SuperObjectPool.Get<Thing>();
        SuperObjectPool.Remove<Thing>();
        Assert.Equal(new object[] { c, d }, cleared);
        Assert.Throws<KeyNotFoundException>(() => SuperObjectPool.Get<Thing>());

        var list = ListPool<int>.Get();
        list.AddRange(new[] { 1, 2 });
        // Release empties the list, and the next Get hands back that same instance.
        ListPool<int>.Release(list);
        var again = ListPool<int>.Get();
        Assert.Same(list, again);
        Assert.Empty(again);
    }
}
