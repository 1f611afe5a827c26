/*
 * Adds typed wrappers over wxb RefType field and property reads, and get-or-add helpers for Unity
 * components. Each RefType wrapper calls the untyped read and casts the object to T. A value of
 * the wrong type throws InvalidCastException, and a null read into a value-type T throws as well.
 */
using System;
using UnityEngine;
using wxb;

namespace Hot_Inject {
    static class Extension {
        public static T GetField<T>(this RefType refType, string name) {
            return (T)refType.GetField(name);
        }

        public static T TryGetField<T>(this RefType refType, string name) {
            return (T)refType.TryGetField(name);
        }

        public static T GetProperty<T>(this RefType refType, string name) {
            return (T)refType.GetProperty(name);
        }

        public static T TryGetProperty<T>(this RefType refType, string name) {
            return (T)refType.TryGetProperty(name);
        }

        /// <summary>
        /// gameObject添加组件方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="go"></param>
        /// <returns></returns>
        public static T GetOrAddHComponent<T>(this GameObject go) where T : Component {
            // Looks up by Type and adds only when nothing is found. The check on t uses Unity's
            // overloaded null test, so a destroyed component also counts as missing and a fresh
            // one is added.
            Type type = typeof(T);
            var t = go.GetComponent(type);
            if (t == null) {
                t = go.AddComponent(type);
            }
            return t as T;
        }
        
        
        /// <summary>
        /// MonoBehaviour添加组件方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="mono"></param>
        /// <returns></returns>
        public static T GetOrAddHComponent<T>(this Component mono) where T : Component {
            // Does the same lookup on the component's own GameObject, and adds there when the
            // component is absent.
            Type type = typeof(T);
            var t = mono.GetComponent(type);
            if (t == null) {
                t = mono.gameObject.AddComponent(type);
            }
            return t as T;
        }
    }
}
