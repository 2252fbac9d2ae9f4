/*
 * LINQ-style extensions used by the image code. MaxBy picks the element with the largest key,
 * TakeLast and TakeRange slice by position, and ApplyAccumulateOperate folds a projected sequence,
 * as Process does when it unions rectangles. All four throw InvalidOperationException on an empty
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq; 

namespace DAXDesktopUI.Helpers
{
    public static class MaxByhelp
     {
        /// <summary>
        /// maxby 算法
        /// </summary>
        /// <typeparam name="TSource"> Source </typeparam>
        /// <typeparam name="TValue">max by this</typeparam>
        /// <param name="source">set waiting to filt</param>
        /// <param name="selector">condition selector</param>
        /// <returns></returns>
        public static TSource MaxBy<TSource, TValue>(this IEnumerable<TSource> source, Func<TSource, TValue> selector)
        {
            using (var iter = source.GetEnumerator())
            {
                if (!iter.MoveNext())
                {
                    throw new InvalidOperationException("Empty sequence");
                }

                var maxValue = selector(iter.Current);
                var maxResult = iter.Current;
                var comparer = Comparer<TValue>.Default;

                while (iter.MoveNext())
                {
                    var cur = selector(iter.Current);
                    // Replaces only on a strictly greater key, so ties keep the earliest element.
                    if (comparer.Compare(maxValue, cur) < 0)
                    {
                        maxResult = iter.Current;
                        maxValue = cur;
                    }
                }

                return maxResult;
            }
        }

    }

    //takeLast,takeRange
    public static class Takehelp
    {
        /// <summary>
        /// take last count X of collections
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IEnumerable<TSource> TakeLast<TSource>(this IEnumerable<TSource> source, int count)
        {
            // As an iterator method, these checks run when enumeration begins, not at the call.
            // The source is enumerated twice, once to count and once to yield, so it must return
            // the same items both times.
            int len = source.Count();
            if (len <= 0)
                throw new InvalidOperationException("Empty sequence");
            if (count <= 0 || count > len)
                throw new InvalidOperationException("Invalid parameters value");
            
            using (var iter = source.GetEnumerator())
            {
                for (var i = 0; i < len; ++i)
                {
                    iter.MoveNext();
                    // With 5 items and count 2, indices 3 and 4 are yielded.
                    if (i >= len - count)
                        yield return iter.Current;
                }
            }
        }

        /// <summary>
        /// Take Select Range from collections
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IEnumerable<TSource> TakeRange<TSource>(this IEnumerable<TSource> source, int start, int count)
        {
            int len = source.Count();
            if (len <= 0)
                throw new InvalidOperationException("Empty sequence");
            if (start < 0 || start >= len || count <= 0)
                throw new InvalidOperationException("Invalid parameters value");

            using (var iter = source.GetEnumerator())
            {
                for (var i = 0; i < len; ++i)
                {
                    iter.MoveNext();
                    // A range that runs past the end stops there, so start 1 and count 10 on 4
                    // items yields 3.
                    if (i >= start && i < start + count)
                        yield return iter.Current;
                }
            }
        }
    }

    public static class ApplyOperationhelp
    {
        public static TResult ApplyAccumulateOperate<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector, Func<TResult, TResult, TResult> operate)
        {
            using (var iter = source.GetEnumerator())
            {
                if (!iter.MoveNext())
                {
                    throw new InvalidOperationException("Empty sequence");
                }
                // Seeds with the first projection and folds the rest left to right, so a single
                // element returns its projection unchanged.
                var result = selector(iter.Current);
                while (iter.MoveNext())
                {
                    result = operate(result, selector(iter.Current));
                }
                return result;
            }
        }
    }
}
