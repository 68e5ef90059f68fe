/*
 * Hands out reusable objects of type T. Get takes the oldest returned object from a queue, or
 * calls createFunc when the queue is empty and records the new object in a list of everything
 * created. PushBack returns an object to the queue. Clear runs clearFunc on every created object,
 * whether returned or still out, and then forgets them all.
 */
using System.Collections.Generic;

public class EasyObjectPool<T>
{
    public delegate T OPCreateDelegate();
    public delegate void OPClearDelegate(T o);

    private Queue<T> pool = new Queue<T>();

    private List<T> all = new List<T>();

    public OPCreateDelegate createFunc;

    public OPClearDelegate clearFunc;

    public EasyObjectPool(OPCreateDelegate createFunc, OPClearDelegate clearFunc)
    {
        this.createFunc = createFunc;
        this.clearFunc = clearFunc;
    }

    public void Clear()
    {
        if (clearFunc != null)
        {
            for (int i = 0; i < all.Count; i++)
            {
                clearFunc(all[i]);
            }
        }
        pool.Clear();
        all.Clear();
    }

    public T Get()
    {
        T t;
        if (pool.Count == 0)
        {
            t = createFunc();
            all.Add(t);
        }
        else
        {
            t = pool.Dequeue();
        }
        return t;
    }

    /// <summary>
    /// No membership check is made, so an object pushed twice is later handed out twice. An object
    /// not made by Get joins the queue without entering the all list.
    /// </summary>
    public void PushBack(T o)
    {
        pool.Enqueue(o);
    }
}
