/*
 * Chainable dictionary helpers. Adding and removing happen only when the key's presence allows it,
 * and both return the same dictionary. Insert places a pair at a list position by rebuilding the
 * whole dictionary.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.DatabaseServices;

namespace BraroMex
{
    internal static class DictionaryExtensions
    {
        internal static Dictionary<TKey, TValue> AddIfNotExists<TKey, TValue>(this Dictionary<TKey, TValue> Dictionary, TKey Key, TValue Value)
        {
            if (Dictionary.ContainsKey(Key)) return Dictionary;
            Dictionary.Add(Key, Value);
            return Dictionary;
        }
        internal static Dictionary<TKey, TValue> RemoveIfExists<TKey, TValue>(this Dictionary<TKey, TValue> Dictionary, TKey Key)
        {
            if (!Dictionary.ContainsKey(Key)) return Dictionary;
            Dictionary.Remove(Key);
            return Dictionary;
        }
        internal static Dictionary<TKey, TValue> Insert<TKey, TValue>(this Dictionary<TKey, TValue> Dictionary, int Index, TKey Key, TValue Value)
        {
            List<KeyValuePair<TKey, TValue>> List = Dictionary.ToList();
            List.Insert(Index, new KeyValuePair<TKey, TValue>(Key, Value));

            // A new dictionary is built and returned, and the caller's dictionary is left
            // unchanged, so the result must be used. If the key is already present, ToDictionary
            // throws.
            Dictionary = new Dictionary<TKey, TValue>(List.ToDictionary(K => K.Key, V => V.Value));

            return Dictionary;
        }
    }
}
