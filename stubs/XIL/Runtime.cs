// Stand-in for the XIL hotfix runtime (namespace wxb): the attributes the hot assembly marks its
// patches with, RefType for reading an object's members by name, and the runtime handle hotMgr.
using System;
using System.Reflection;

namespace wxb {
    /// <summary>Marks a hot class whose [ReplaceFunction] methods replace members of the given type.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ReplaceTypeAttribute : Attribute {
        public Type type;

        public ReplaceTypeAttribute(Type type) {
            this.type = type;
        }
    }

    /// <summary>Marks a static method replacing the member of the same name (get_X/set_X for a property).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ReplaceFunctionAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class HotfixAttribute : Attribute { }

    /// <summary>An object whose fields and properties are read by name.</summary>
    public class RefType {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        readonly object instance;
        readonly Type type;

        public RefType(object instance) {
            this.instance = instance;
            type = instance.GetType();
        }

        public object GetField(string name) {
            var field = type.GetField(name, All);
            if (field == null)
                throw new MissingFieldException(type.FullName, name);
            return field.GetValue(instance);
        }

        public object TryGetField(string name) {
            return type.GetField(name, All)?.GetValue(instance);
        }

        public object GetProperty(string name) {
            var property = type.GetProperty(name, All);
            if (property == null)
                throw new MissingMemberException(type.FullName, name);
            return property.GetValue(instance);
        }

        public object TryGetProperty(string name) {
            return type.GetProperty(name, All)?.GetValue(instance);
        }
    }

    /// <summary>Runs a method of the hot assembly by type and method name.</summary>
    public class HotDomain {
        public object Invoke(string typeName, string methodName, object instance, params object[] args) {
            Type type = null;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                type = assembly.GetType(typeName);
                if (type != null)
                    break;
            }
            if (type == null)
                throw new TypeLoadException(typeName);
            int count = args == null ? 0 : args.Length;
            foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)) {
                if (method.Name == methodName && method.GetParameters().Length == count)
                    return method.Invoke(instance, args);
            }
            throw new MissingMethodException(typeName, methodName);
        }
    }

    /// <summary>The runtime handle: its domain, and whether the runtime's garbage collection runs.</summary>
    public static partial class hotMgr {
        public static readonly HotDomain appdomain = new HotDomain();
        public static bool garbageCollect = true;

        public static void SetGarbageCollectState(bool state) {
            garbageCollect = state;
        }
    }
}
