/*
 * Returns the element itself, not its key, that holds the smallest or largest selector value. On
 * ties the earliest such element wins, and an empty sequence throws InvalidOperationException from
 * First.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class IEnumerableExtensions
{
    // Linq の Min() と同じことがしたいのに min.Select(result => result.id) とかしたくなる
    public static TSource FindMin<TSource, TResult> (this IEnumerable<TSource> self, Func<TSource, TResult> selector)
    {
        return self.First (c => selector (c).Equals (self.Min (selector)));
    }

    // この Max バージョン
    public static TSource FindMax<TSource, TResult> (this IEnumerable<TSource> self, Func<TSource, TResult> selector)
    {
        return self.First (c => selector (c).Equals (self.Max (selector)));
    }
}
