/*
 * Adds a ForEachExt extension that invokes an action on each element of a sequence, in enumeration
 * order.
 */
using System;
using System.Collections.Generic;

namespace Zensatro.DS5000Control
{
    #region ##関数拡張##
    internal static class TypeUtility
    {
        public static void ForEachExt<T>(this IEnumerable<T> self, Action<T> action)
        {
            foreach (var content in self)
            {
                action.Invoke(content);
            }
        }
    }
    #endregion
}
