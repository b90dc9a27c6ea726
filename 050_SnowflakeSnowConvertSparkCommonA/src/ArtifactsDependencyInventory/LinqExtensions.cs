/*
 * Splits a sequence into runs of consecutive items. Each run stays open while the predicate
 * accepts the incoming item against the run's first item, not against the previous item. Order is
 * kept and items are never merged across runs.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

public static class LinqExtensions
{
    /// <summary>
    /// Groups with the predicate received
    /// </summary>
    public static IEnumerable<IEnumerable<T>> GroupByMatch<T>(this IEnumerable<T> source,
        Func<T, T, bool> predicate)
    {
        using var enumerator = source.GetEnumerator();
        // An empty source yields no groups at all.
        if (!enumerator.MoveNext())
            yield break;
        var last = enumerator.Current;
        var list = new List<T>{enumerator.Current};
        while (enumerator.MoveNext())
        {
            // With the predicate |a-b| <= 1, the input 1,2,3 compares 2 and then 3 against 1,
            // giving [1,2] and [3].
            if (predicate(last, enumerator.Current))
            {
                list.Add(enumerator.Current);
            }
            else
            {
                yield return list;
                last = enumerator.Current;
                // A fresh list starts here so the run already yielded is not changed afterwards.
                list = new List<T>{enumerator.Current}; 
            }
        }
        yield return list;
    }

    /// <summary>
    /// Groups with the predicate received, items of equal key always together
    /// </summary>
    public static IEnumerable<IEnumerable<T>> GroupByMatch<T, TKey>(this IEnumerable<T> source,
        Func<T, TKey> keySelector, Func<T, T, bool> predicate)
        => source.GroupByMatch((a, b) => EqualityComparer<TKey>.Default.Equals(keySelector(a), keySelector(b)) || predicate(a, b));
}
