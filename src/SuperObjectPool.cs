/*
 * Keeps one object pool per type in a static dictionary: Create registers a factory and cleanup
 * delegate, Get dequeues a free object or builds one, Push queues it again, and Remove cleans
 * every object the pool built. Any call for a type needs Create first, or the dictionary lookup
 * throws.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

#region SuperObjectPool
public class SuperObjectPool
{
    public delegate object OPCreateDelegate();
    public delegate void OPClearDelegate(object o);

    static public void Create<T>(OPCreateDelegate create, OPClearDelegate clear)
    {
        pools[typeof(T)] = new SinglePool(create, clear);
    }

    static public void Remove<T>()
    {
        pools[typeof(T)].Clear();
        pools.Remove(typeof(T));
    }

    static public T Get<T>()
    {
        return (T)pools[typeof(T)].Get();
    }

    static public void Push<T>(T o)
    {
        pools[typeof(T)].PushBack(o);
    }

    static private Dictionary<Type, SinglePool> pools = new Dictionary<Type, SinglePool>();
}

class SinglePool
{
    public SuperObjectPool.OPCreateDelegate createFunc = null;
    public SuperObjectPool.OPClearDelegate clearFunc = null;
    

    private Queue<object> pool = new Queue<object>();
    /// <summary>
    /// Every object createFunc has built, whether queued or handed out, so Clear can run clearFunc
    /// on all of them.
    /// </summary>
    private List<object> all = new List<object>();


    public SinglePool(SuperObjectPool.OPCreateDelegate createFunc, SuperObjectPool.OPClearDelegate clearFunc)
    {
        this.createFunc = createFunc;
        this.clearFunc = clearFunc;
    }

    public void Clear()
    {
        if (this.clearFunc != null)
        {
            for (int i = 0; i < all.Count; i++)
            {
                clearFunc(all[i]);
            }
        }

        pool.Clear();
        all.Clear();
    }

    public object Get()
    {
        object o = null;
        if (pool.Count == 0)
        {
            o = createFunc();
            all.Add(o);
        }
        else
        {
            o = pool.Dequeue();
        }


        return o;
    }

    public void PushBack(object o)
    {
        // Nothing checks for duplicates, so pushing the same object twice lets Get return it
        // twice.
        pool.Enqueue(o);
    }
}
#endregion // !SuperObjectPool
