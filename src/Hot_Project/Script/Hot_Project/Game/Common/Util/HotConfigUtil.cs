/*
 * Reads a public member by name through reflection, trying a field first and then a property, and
 * returns the first non-null value cast to T.
 */
using System;
using System.Reflection;

namespace Hot_Project.Script.Hot_Project.Game.Common.Util {
    public class HotConfigUtil {
        public static T GetFieldValue<T>(Object obj, string fieldName) {
            Type t = obj.GetType();
            Object result = null;
            try {
                FieldInfo fieldInfo = t.GetField(fieldName);
                if (fieldInfo != null) {
                    result = fieldInfo.GetValue(obj);
                    if (result != null) {
                        return (T)result;
                    }
                }
                PropertyInfo propInfo = t.GetProperty(fieldName);
                if (propInfo != null) {
                    result = propInfo.GetValue(obj);
                    if (result != null) {
                        return (T)result;
                    }
                }
            } catch { }

            // Errors inside the try are swallowed, but this cast is outside it. A null result
            // returns null for a reference T and throws for a value-type T. A wrong-typed value
            // throws InvalidCastException here.
            return (T)result;
        }
    }
}
