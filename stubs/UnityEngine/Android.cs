// Stand-in for Unity's Android Java bridge (UnityEngine); not Unity's code.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Marks the stand-in of a Java class.
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class JavaClassAttribute : Attribute
    {
        public readonly string Name;
        public JavaClassAttribute(string name) { Name = name; }
    }

    static class Java
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        internal static Type Find(string name)
        {
            var t = typeof(Java).Assembly.GetTypes().FirstOrDefault(x => x.GetCustomAttribute<JavaClassAttribute>()?.Name == name);
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + name);
            return t;
        }

        // By name and argument count.
        internal static object Call(Type type, object target, string method, object[] args)
        {
            args = args ?? new object[0];
            // Methods match by name, static or instance, and argument count alone, and the first
            // one found wins; Unity's bridge picks a Java method by the signature built from the
            // argument types.
            var m = type.GetMethods(All).FirstOrDefault(x => x.Name == method && x.IsStatic == (target == null) && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + method + " in " + type.Name);
            return Engine.Invoke(target, m, args);
        }
    }

    public class AndroidJavaClass
    {
        readonly Type type;
        public AndroidJavaClass(string className) { type = Java.Find(className); }
        public void CallStatic(string methodName, params object[] args) { Java.Call(type, null, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Java.Call(type, null, methodName, args); }
    }

    public class AndroidJavaObject
    {
        readonly object instance;
        public AndroidJavaObject(string className, params object[] args)
        {
            instance = Activator.CreateInstance(Java.Find(className), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, args ?? new object[0], null);
        }
        public void Call(string methodName, params object[] args) { Java.Call(instance.GetType(), instance, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)Java.Call(instance.GetType(), instance, methodName, args); }
    }
}
