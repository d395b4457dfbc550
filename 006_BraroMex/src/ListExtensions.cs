/*
 * Chainable list helpers: an emptiness check, plus add and remove guarded by Contains, so adding
 * never duplicates an equal item and removing a missing item does nothing.
 */
using System.Collections.Generic;

namespace BraroMex
{
    internal static class ListExtensions
    {
        internal static bool Empty<TValue>(this List<TValue> List) => List.Count == 0;
        internal static List<TValue> AddIfNotExists<TValue>(this List<TValue> List, TValue Value)
        {
            if (List.Contains(Value)) return List;
            List.Add(Value);
            return List;
        }
        internal static List<TValue> RemoveIfExists<TValue>(this List<TValue> List, TValue Value)
        {
            if (!List.Contains(Value)) return List;
            List.Remove(Value);
            return List;
        }
    }
}
