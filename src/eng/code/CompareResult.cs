/*
 * Extension method that treats two dictionaries as equal when they are the same reference. Two
 * non-null dictionaries are also equal when they have the same count and every key of first maps
 * to an equal value in second, compared with the default value comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRARALOR.eng.code
{
    public static class CompareResult
    {
        public static bool DictionaryEqual<TKey, TValue>(
            this IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second)
        {
            if (first == second) return true;
            if ((first == null) || (second == null)) return false;
            // Equal counts plus every key of first being found in second means the two key sets
            // match.
            if (first.Count != second.Count) return false;

            var comparer = EqualityComparer<TValue>.Default;

            foreach (KeyValuePair<TKey, TValue> kvp in first)
            {
                TValue secondValue;
                if (!second.TryGetValue(kvp.Key, out secondValue)) return false;
                if (!comparer.Equals(kvp.Value, secondValue)) return false;
            }
            return true;
        }
    }
}
