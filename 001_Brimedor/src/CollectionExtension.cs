using System;
using System.Collections.Generic;

/// <summary>
/// Lookups and searches over lists, arrays and dictionaries.
/// </summary>
public static class CollectionExtension
{
    /// <summary>
    /// The value under key, or the type's default (null for classes) when there is none.
    /// </summary>
    public static TValue TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
    {
        return dictionary.TryGetValue(key, default(TValue));
    }

    /// <summary>
    /// The value under key, or defaultValue when there is none.
    /// </summary>
    public static TValue TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
    {
        TValue value;
        return dictionary.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        dictionary[key] = value;
    }

    public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection)
    {
        if (collection == null)
        {
            return true;
        }
        using (var enumerator = collection.GetEnumerator())
        {
            return !enumerator.MoveNext();
        }
    }

    public static T FindFirstOrDefault<T>(this IEnumerable<T> collection, Predicate<T> match)
    {
        foreach (var item in collection)
        {
            if (match(item))
            {
                return item;
            }
        }
        return default(T);
    }

    /// <summary>
    /// The value of the first entry that matches, or the type's default when none does.
    /// </summary>
    public static TValue FindFirstOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Predicate<KeyValuePair<TKey, TValue>> match)
    {
        foreach (var entry in dictionary)
        {
            if (match(entry))
            {
                return entry.Value;
            }
        }
        return default(TValue);
    }

    public static bool FindAny<T>(this IEnumerable<T> collection, Predicate<T> match)
    {
        foreach (var item in collection)
        {
            if (match(item))
            {
                return true;
            }
        }
        return false;
    }

    public static int CountAll<T>(this IEnumerable<T> collection, Predicate<T> match)
    {
        var count = 0;
        foreach (var item in collection)
        {
            if (match(item))
            {
                count++;
            }
        }
        return count;
    }

    public static int FindSum(this IEnumerable<int> collection)
    {
        return collection.FindSum(value => value);
    }

    public static int FindSum<T>(this IEnumerable<T> collection, Func<T, int> selector)
    {
        var sum = 0;
        foreach (var item in collection)
        {
            sum += selector(item);
        }
        return sum;
    }

    /// <summary>
    /// The largest selected value, or 0 for an empty collection.
    /// </summary>
    public static int FindMax<T>(this IEnumerable<T> collection, Func<T, int> selector)
    {
        var max = 0;
        var first = true;
        foreach (var item in collection)
        {
            var value = selector(item);
            if (first || value > max)
            {
                max = value;
                first = false;
            }
        }
        return max;
    }

    public static List<T> CreateList<T>(this IEnumerable<T> collection)
    {
        return new List<T>(collection);
    }

    public static List<TResult> CreateList<T, TResult>(this IEnumerable<T> collection, Func<T, TResult> selector)
    {
        var list = new List<TResult>();
        foreach (var item in collection)
        {
            list.Add(selector(item));
        }
        return list;
    }

    public static T Random<T>(this IList<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
