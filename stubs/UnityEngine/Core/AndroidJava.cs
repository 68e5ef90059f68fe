// Stand-in for the Unity engine (AndroidJavaClass, AndroidJavaProxy): a "Java" class is the C# class whose full name is the Java name.
using System;
using System.Reflection;

namespace UnityEngine
{
    public partial class AndroidJavaClass : IDisposable
    {
        readonly Type m_Type;
        readonly string m_Name;

        public AndroidJavaClass(string className)
        {
            m_Name = className;
            string name = className.Replace('/', '.').Replace('$', '+');
            if ((m_Type = Find(name)) == null)
            {
                // also the assemblies the loaded ones reference that no code has touched yet
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    foreach (var r in asm.GetReferencedAssemblies())
                        try { Assembly.Load(r); } catch (Exception) { }
                m_Type = Find(name);
            }
            if (m_Type == null) throw new UnityException("java.lang.ClassNotFoundException: " + className);
        }

        static Type Find(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                if (asm.GetType(name, false) is Type t) return t;
            return null;
        }

        public void CallStatic(string methodName, params object[] args) => Call(m_Type, null, methodName, args, m_Name);
        public T CallStatic<T>(string methodName, params object[] args)
        {
            object r = Call(m_Type, null, methodName, args, m_Name);
            return r == null ? default : r is T t ? t : (T)Convert.ChangeType(r, typeof(T));
        }
        /// <summary>
        /// Does nothing here; Unity's Dispose releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }

        // finds the method of that name whose parameters take the arguments (numbers are converted)
        internal static object Call(Type type, object target, string method, object[] args, string owner)
        {
            args = args ?? new object[0];
            var flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (var m in type.GetMethods(flags))
            {
                var ps = m.GetParameters();
                if (m.Name != method || ps.Length != args.Length || m.DeclaringType == typeof(AndroidJavaProxy)) continue;
                var a = new object[args.Length];
                bool ok = true;
                for (int i = 0; i < a.Length && ok; i++)
                {
                    Type pt = ps[i].ParameterType;
                    a[i] = args[i];
                    if (args[i] == null) ok = !pt.IsValueType;
                    else if (!pt.IsInstanceOfType(args[i]))
                    {
                        ok = args[i] is IConvertible && pt.IsPrimitive;
                        if (ok) a[i] = Convert.ChangeType(args[i], pt);
                    }
                }
                if (!ok) continue;
                try { return m.Invoke(target, a); }
                catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            }
            throw new UnityException("java.lang.NoSuchMethodError: " + method + " in " + owner);
        }
    }

    public partial class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;
        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }

        // the "Java" side calls the proxy's C# method of that name
        public virtual object Invoke(string methodName, params object[] args) => AndroidJavaClass.Call(GetType(), this, methodName, args, javaInterfaceName);
    }
}

namespace UnityEngine.Assertions
{
    public static partial class Assert
    {
        /// <summary>
        /// A failure throws UnityException here; Unity's Assert.IsTrue raises
        /// UnityEngine.Assertions.AssertionException, and its calls are compiled out when
        /// UNITY_ASSERTIONS is not defined.
        /// </summary>
        public static void IsTrue(bool condition, string message = null) { if (!condition) throw new UnityException("Assertion failed. " + message); }
    }
}
