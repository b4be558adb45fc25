/*
 * Reflection and enumeration helpers that list a type's properties or members lacking a given
 * attribute. They also copy public instance property values from one object to another through
 * that list. For an interface the inherited interfaces are searched too, because reflection on an
 * interface does not return members declared on its base interfaces. AttributeCopy walks the
 * filtered properties with ForEachExt, and CopyToSpan fills a fixed span from a sequence.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace Zensatro.Shared.BelmeRel
{
    public static class TypeUtility
    {
        public static void ForEachExt<T>(this IEnumerable<T> self, Action<T> action)
        {
            foreach (var content in self)
            {
                action.Invoke(content);
            }
        }

        /// <summary>
        /// Copies the elements in order until the span is full; returns the number copied.
        /// </summary>
        public static int CopyToSpan<T>(this IEnumerable<T> self, Span<T> destination)
        {
            int count = 0;
            foreach (var content in self)
            {
                if (count >= destination.Length)
                {
                    break;
                }
                destination[count++] = content;
            }
            return count;
        }

        public static PropertyInfo[] GetPropertiesWithoutAttr<T>(this Type type, BindingFlags bindingAttr)
            where T : Attribute
        {
            if (!type.IsInterface)
            {
                // The attribute is matched only where declared directly, as inherit is false.
                return type.GetProperties(bindingAttr).Where(x => x.GetCustomAttribute(typeof(T), false) == null).ToArray();
            }
            else
            {
                // A property declared on more than one interface in the chain appears once per
                // declaring interface; no step removes duplicates by name.
                return new[] {type}.Concat(type.GetInterfaces()).SelectMany(i => i.GetProperties(bindingAttr)).Where(x => x.GetCustomAttribute(typeof(T), false) == null).ToArray();
            }
        }

        public static MemberInfo[] GetMembersWithoutAttr<T>(this Type type, BindingFlags bindingAttr) where T : Attribute
        {
            if (!type.IsInterface)
            {
                return type.GetMembers(bindingAttr).Where(x => x.GetCustomAttribute(typeof(T), false) == null).ToArray();
            }
            else
            {
                return new[] { type }.Concat(type.GetInterfaces()).SelectMany(i => i.GetMembers(bindingAttr)).Where(x => x.GetCustomAttribute(typeof(T), false) == null).ToArray();
            }
        }

        /// <summary>
        /// Uses the static type T, not the runtime type, so properties that only a derived class
        /// adds are not copied.
        /// </summary>
        public static void AttributeCopy<T,TAttr>(T source, T dest) where TAttr : Attribute
        {
            AttributeCopy<TAttr>(typeof(T), source,dest);
        }
        public static void AttributeCopy<TAttr>(Type typeForCopy,object source, object dest) where TAttr : Attribute
        {
            typeForCopy.GetPropertiesWithoutAttr<TAttr>(BindingFlags.Instance|BindingFlags.Public)
                .ForEachExt(prop =>
                {
                    var propValue = prop.GetGetMethod().Invoke(source, null);
                    // ICloneable values are copied through Clone so that dest does not share them
                    // with source, e.g. an array property gets its own array. Strings are passed
                    // as they are, being immutable.
                    object cloneValue = (propValue is ICloneable && (!(propValue is string)))?
                        ((ICloneable)propValue).Clone():
                        propValue;
                    // Properties with no public setter are skipped through the null-conditional
                    // call.
                    prop.GetSetMethod()?.Invoke(dest, new[] { cloneValue });
                });
        }
    }
}
