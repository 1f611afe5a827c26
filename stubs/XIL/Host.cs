// Stand-in for the host's side of the XIL runtime. At start the host asks the hot assembly's
// hot.hotApp.GetTypeNeedFixed() for the names of its patch classes and records, by reflection,
// each [ReplaceFunction] method under the type its class's [ReplaceType] names and the method's
// own name. A patched main-client member asks here for its replacement before its own body runs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace wxb {
    public static partial class hotMgr {
        static Dictionary<(Type, string), MethodInfo> fixes = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Builds the replacement table from the hot assembly; gives the number of members replaced.</summary>
        public static int ApplyFixes(Assembly hot) {
            const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var app = hot.GetType("hot.hotApp", true);
            var names = (IEnumerable<string>)app.GetMethod("GetTypeNeedFixed", statics).Invoke(null, null);
            var table = new Dictionary<(Type, string), MethodInfo>();
            foreach (var name in names) {
                var patch = hot.GetType(name, true);
                foreach (ReplaceTypeAttribute target in patch.GetCustomAttributes(typeof(ReplaceTypeAttribute), false)) {
                    foreach (var method in patch.GetMethods(statics)) {
                        if (method.IsDefined(typeof(ReplaceFunctionAttribute), false))
                            table[(target.type, method.Name)] = method;
                    }
                }
            }
            fixes = table;
            return table.Count;
        }

        /// <summary>Runs the replacement of a member if one is registered; an instance member passes its object first.</summary>
        public static bool TryFix(Type type, string member, params object[] args) {
            return Run(type, member, args, out _);
        }

        public static bool TryFix<T>(Type type, string member, out T result, params object[] args) {
            bool found = Run(type, member, args, out var value);
            result = value != null ? (T)value : default;
            return found;
        }

        /// <summary>The replacement's answer, or T's default where the member is not replaced.</summary>
        public static T Fix<T>(Type type, string member, params object[] args) {
            TryFix(type, member, out T result, args);
            return result;
        }

        static bool Run(Type type, string member, object[] args, out object value) {
            value = null;
            if (!fixes.TryGetValue((type, member), out var method))
                return false;
            value = method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }
}
