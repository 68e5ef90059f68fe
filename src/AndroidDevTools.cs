using UnityEngine;

/// <summary>
/// Calls static methods of a Java class by name.
/// </summary>
public static class AndroidDevTools
{
    public static void CallJavaStatic(string clazz, string method, params object[] args)
    {
        using (var cls = new AndroidJavaClass(clazz))
        {
            cls.CallStatic(method, args);
        }
    }

    public static T CallJavaStatic<T>(string clazz, string method, params object[] args)
    {
        using (var cls = new AndroidJavaClass(clazz))
        {
            return cls.CallStatic<T>(method, args);
        }
    }
}
