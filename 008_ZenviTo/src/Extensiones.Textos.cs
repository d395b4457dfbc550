/*
 * String and sequence helpers: two ways to cut a string into fixed-size pieces, and a lazy filter
 * keeping the first element seen for each key.
 */
using System;
using System.Collections.Generic;

namespace ZenviTo
{
    internal static partial class Extensiones
    {
        internal static string[] Chop(this string value, int length)
        {
            int slength = value.Length;
            // Ceiling division: 10 characters with length 4 gives 3 pieces.
            int size = (slength + length - 1) / length;
            string[] ret = new string[size];
            for (int i = 0; i < size; i++)
            {
                // slength tracks the remaining characters, so the last piece takes only what is
                // left: 4, 4, 2.
                ret[i] = value.Substring(i * length, Math.Min(length, slength));
                slength -= length;
            }
            return ret;
        }
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                // Add returns false for a key already seen, dropping later duplicates while
                // keeping source order.
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        internal static IEnumerable<string> SplitByLength(this string str, int maxLength)
        {
            for (int index = 0; index < str.Length; index += maxLength)
            {
                // The final piece is shortened to the remaining characters; an empty string yields
                // nothing.
                yield return str.Substring(index, Math.Min(maxLength, str.Length - index));
            }
        }
    }
}
