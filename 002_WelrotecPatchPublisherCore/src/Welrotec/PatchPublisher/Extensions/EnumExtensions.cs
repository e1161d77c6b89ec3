/*
 * Reflection helpers for enums: turning a value into its Description text and back, and listing
 * all descriptions of an enum type, plus a first-index search over any sequence. Values without a
 * DescriptionAttribute fall back to their field name.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Welrotec.PatchPublisher.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Reads the DescriptionAttribute on the field named by the value's ToString.
        /// </summary>
        public static string GetEnumDescription(this Enum enumValue)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])enumValue.GetType().GetField(enumValue.ToString())
                                                                                .GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : enumValue.ToString();
        }

        /// <summary>
        /// Case-insensitive substring match: returns the first field, in declaration order, whose
        /// first description contains the input; for example, "update" matches "Windows Update".
        /// Null or empty input, or no match, returns defaultValue.
        /// </summary>
        public static T GetEnumFromDescription<T>(this string description, T defaultValue = default(T))
        {
            if (!string.IsNullOrEmpty(description))
            {
                Type type = typeof(T);
                var fields = type.GetFields();

                foreach (var field in fields)
                {
                    DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(
                        typeof(DescriptionAttribute), false);

                    if (attributes != null && attributes.Length > 0 &&
                        attributes[0].Description.IndexOf(description, 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        return (T)Enum.Parse(type, field.Name);
                    }
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Exact, case-sensitive match: a field with a description matches only on that
        /// description, and a field without one matches on its name. Every failure, including a
        /// non-enum T, ends in ArgumentException because the catch swallows the inner error.
        /// </summary>
        public static T GetEnumValueFromDescription<T>(this string description)
        {
            try
            {
                var type = typeof(T);
                if (!type.IsEnum)
                {
                    throw new InvalidOperationException();
                }

                foreach (var field in type.GetFields())
                {
                    if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                    {
                        if (attribute.Description == description)
                        {
                            return (T)field.GetValue(null);
                        }
                    }
                    else if (field.Name == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }
            catch
            {
            }

            throw new ArgumentException("Not found.", "description");
        }

        /// <summary>
        /// Zero-based position of the first item equal by the default comparer, or -1 if none;
        /// enumeration stops at the match.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, T value)
        {
            int index = 0;
            var comparer = EqualityComparer<T>.Default;
            foreach (T item in source)
            {
                if (comparer.Equals(item, value)) return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// One entry per value, in GetEnumValues order, which sorts by underlying value rather than
        /// declaration order.
        /// </summary>
        public static List<string> GetEnumDescriptionValues(Type type)
        {
            var descriptions = new List<string>();
            foreach (var enumValue in type.GetEnumValues())
            {
                var attribute = (type.GetMember(enumValue.ToString()).First())
                    .GetCustomAttribute<DescriptionAttribute>();
                descriptions.Add(((attribute != null) ? attribute.Description : enumValue.ToString()));
            }
            return descriptions;
        }
    }
}
