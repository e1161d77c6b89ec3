/*
 * Deep-copies object graphs by reflection. Copy starts InternalCopy with a map from originals to
 * clones, keyed by reference, so an object met again reuses the clone already made. Each object is
 * shallow-cloned with MemberwiseClone. Then every non-primitive field, including private fields of
 * base types, is replaced by a copy of its own value. Strings and primitives are kept as they are,
 * and delegates become null. The file also resolves <SpecialFolder> path segments and tests
 * membership in value lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Action = System.Action;

namespace Welrotec.PatchPublisher.Extensions
{
    /// <summary>
    /// Matches keys by reference, since == on object compares references, so two distinct but equal
    /// objects get separate clones.
    /// </summary>
    public class ReferenceEqualityComparer : EqualityComparer<object>
    {
        public override bool Equals(object x, object y)
        {
            return x == y;
        }
        public override int GetHashCode(object obj)
        {
            return obj == null ? 0 : obj.GetHashCode();
        }
    }

    public static class ObjectExtensions
    {
        /// <summary>
        /// MemberwiseClone is protected on object, so it is fetched once by reflection to
        /// shallow-clone instances of any type.
        /// </summary>
        private static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// Counts string as primitive alongside the CLR primitive types, so the copier keeps such
        /// values unchanged.
        /// </summary>
        public static bool IsPrimitive(this Type type)
        {
            if (type == typeof(String)) return true;
            return (type.IsValueType & type.IsPrimitive);
        }

        /// <summary>
        /// Copies the specified object - A copy that can be saved.
        /// </summary>
        /// <param name="originalObject">The original object.</param>
        /// <returns>
        /// Return a copy of an object
        /// </returns>
        public static object Copy(this object originalObject)
        {
            return InternalCopy(originalObject, new Dictionary<object, object>(new ReferenceEqualityComparer()));
        }

        private static object InternalCopy(object originalObject, IDictionary<object, object> visited)
        {
            if (originalObject == null) return null;

            var typeToReflect = originalObject.GetType();
            if (IsPrimitive(typeToReflect)) return originalObject;
            // An object already cloned in this run returns that clone, keeping shared references
            // shared in the copy.
            if (visited.ContainsKey(originalObject)) return visited[originalObject];
            // Delegates aren't copied, so fields holding them end up null in the copy.
            if (typeof(Delegate).IsAssignableFrom(typeToReflect)) return null;

            var cloneObject = CloneMethod.Invoke(originalObject, null);
            // MemberwiseClone copies array slots as they are, so each element of a non-primitive
            // type is replaced by its own copy. An int array keeps the shallow copy.
            if (typeToReflect.IsArray && !typeToReflect.GetElementType().IsPrimitive())
            {
                Array clonedArray = (Array)cloneObject;
                clonedArray.ForEach((array, indices) => array.SetValue(InternalCopy(clonedArray.GetValue(indices), visited), indices));
            }
            // The original is recorded before its fields are copied, so fields that point back to
            // it resolve to this clone.
            visited.Add(originalObject, cloneObject);
            CopyFields(originalObject, visited, cloneObject, typeToReflect);
            // GetFields on the derived type doesn't return private fields declared on base types,
            // so this step copies them.
            RecursiveCopyBaseTypePrivateFields(originalObject, visited, cloneObject, typeToReflect);
            return cloneObject;
        }

        /// <summary>
        /// Recurses up to the root type first, then copies each base type's private fields on the
        /// way back down.
        /// </summary>
        private static void RecursiveCopyBaseTypePrivateFields(object originalObject, IDictionary<object, object> visited, object cloneObject, Type typeToReflect)
        {
            if (typeToReflect.BaseType != null)
            {
                RecursiveCopyBaseTypePrivateFields(originalObject, visited, cloneObject, typeToReflect.BaseType);
                CopyFields(originalObject, visited, cloneObject, typeToReflect.BaseType, BindingFlags.Instance | BindingFlags.NonPublic, info => info.IsPrivate);
            }
        }

        private static void CopyFields(object originalObject, IDictionary<object, object> visited, object cloneObject, Type typeToReflect, BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy, Func<FieldInfo, bool> filter = null)
        {
            foreach (var field in typeToReflect.GetFields(bindingFlags))
            {
                if (filter != null && !filter(field)) continue;
                // Primitive and string fields were already copied by MemberwiseClone.
                if (field.FieldType.IsPrimitive()) continue;
                var originalFieldValue = field.GetValue(originalObject);
                var clonedFieldValue = InternalCopy(originalFieldValue, visited);
                field.SetValue(cloneObject, clonedFieldValue);
            }
        }

        public static T Copy<T>(this T original)
        {
            return (T)Copy((Object)original);
        }

        private static bool IsASPrimitive(this Type t)
        {
            // string, since it can be assigned null
            return new[] {
                typeof(String),
                typeof(Char),
                typeof(Byte),
                typeof(SByte),
                typeof(UInt16),
                typeof(Int16),
                typeof(UInt32),
                typeof(Int32),
                typeof(UInt64),
                typeof(Int64),
                typeof(Single),
                typeof(Double),
                typeof(Decimal),
                typeof(DateTime),
                typeof(Guid),
                typeof(Enum),
                typeof(Guid?),
                typeof(Int32?),
                typeof(DateTime?),
                typeof(bool),
                typeof(bool?),
                typeof(Int64?),
                typeof(Single?),
                typeof(double?),
                typeof(Decimal?),
            }.Contains(t) || t.IsEnum;
        }

        /// <summary>
        /// Resolve special folder from <seealso cref="Environment.SpecialFolder"/> or folder path.<br></br>
        /// If url passed with <seealso cref="Environment.SpecialFolder"/> will parse them and replace items
        /// with <seealso cref="Environment.GetFolderPath(Environment.SpecialFolder)"/> using the 
        /// </summary>
        /// <param name="logFile"></param>
        /// <param name="defaultFile"></param>
        /// <returns></returns>
        public static string ResolveSpecialFolder(this string logFile, string defaultFile)
        {
            // Empty or whitespace input falls back to defaultFile. A path not starting with '<' is
            // returned unchanged.
            if (string.IsNullOrWhiteSpace(logFile))
                logFile = defaultFile;
            if (!logFile.StartsWith("<"))
                return logFile;
            // For example, "<LocalApplicationData>\App\log.txt" splits into three parts. The first
            // becomes Environment.GetFolderPath's result and Path.Combine rejoins them. Segments
            // that don't name a SpecialFolder stay as they are.
            var parts = logFile.Split('/', '\\');
            for (int i = 0; i < parts.Length; i++)
            {
                var item = parts[i];
                if (item[0] == '<' && item[item.Length - 1] == '>' && Enum.TryParse(item.Substring(1, item.Length - 2), out Environment.SpecialFolder parsedSpecialFolder))
                {
                    parts[i] = Environment.GetFolderPath(parsedSpecialFolder);
                }
            }
            logFile = System.IO.Path.Combine(parts);
            return logFile;
        }

        /// <summary>
        /// Checks if the target Enum is part of this Enum.
        /// </summary>
        /// <param name="enumType">Enum to search.</param>
        /// <param name="values">Values</param>
        /// <returns>return true if not in or false is in</returns>
        public static bool NotIn(this Enum enumType, params Enum[] values)
        {
            // Boxed enums compare by type and value, so a member of another enum with the same
            // number doesn't match.
            return Array.IndexOf(values, enumType) == -1;
        }

        /// <summary>
        /// Checks if the specified value is included in this element.<br></br>
        /// This is a alias for<br></br> 
        /// list.Contains(element)
        /// </summary>
        /// <typeparam name="T">The list's type.</typeparam>
        /// <param name="element">The element.</param>
        /// <param name="list">The list.</param>
        /// <returns>true if the list contains the element, otherwise false.</returns>
        public static bool In<T>(this T element, params T[] list)
        {
            // A null element is never reported as contained.
            return element != null && list.Contains(element);
        }
    }
}
