using System;
using System.Collections.Generic;
using System.Linq;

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
        return collection == null || !collection.Any();
    }

    public static T FindFirstOrDefault<T>(this IEnumerable<T> collection, Predicate<T> match)
    {
        return collection.FirstOrDefault(item => match(item));
    }

    /// <summary>
    /// The value of the first entry that matches, or the type's default when none does.
    /// </summary>
    public static TValue FindFirstOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Predicate<KeyValuePair<TKey, TValue>> match)
    {
        return dictionary.FirstOrDefault(entry => match(entry)).Value;
    }

    public static bool FindAny<T>(this IEnumerable<T> collection, Predicate<T> match)
    {
        return collection.Any(item => match(item));
    }

    public static int CountAll<T>(this IEnumerable<T> collection, Predicate<T> match)
    {
        return collection.Count(item => match(item));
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
        return collection.Select(selector).DefaultIfEmpty().Max();
    }

    public static List<T> CreateList<T>(this IEnumerable<T> collection)
    {
        return collection.ToList();
    }

    public static List<TResult> CreateList<T, TResult>(this IEnumerable<T> collection, Func<T, TResult> selector)
    {
        return collection.Select(selector).ToList();
    }

    public static T Random<T>(this IList<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
