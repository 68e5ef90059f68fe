using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one persistent instance per singleton type, each on its own object named after the type.
/// </summary>
public class SingtonMng
{
    static Dictionary<Type, MonoBehaviour> monos = new Dictionary<Type, MonoBehaviour>();

    /// <summary>
    /// Returns the live instance of T; otherwise makes it on a new object named after T, keeps it
    /// across scene loads and calls SingtonInit once.
    /// </summary>
    public static T GetMono<T>() where T : MonoBehaviour, ISington
    {
        MonoBehaviour mono;
        if (monos.TryGetValue(typeof(T), out mono) && mono != null)
        {
            return (T)mono;
        }

        T t = new GameObject(typeof(T).Name).AddComponent<T>();
        GameObject.DontDestroyOnLoad(t.gameObject);
        monos[typeof(T)] = t;
        t.SingtonInit();
        return t;
    }

    /// <summary>
    /// Destroys every singleton's object; the next GetMono makes a fresh one.
    /// </summary>
    public static void Destroy()
    {
        foreach (var mono in monos.Values)
        {
            if (mono != null)
            {
                GameObject.Destroy(mono.gameObject);
            }
        }
        monos.Clear();
    }
}
