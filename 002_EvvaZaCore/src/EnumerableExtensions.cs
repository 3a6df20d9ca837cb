/*
 * Sequence helpers. Buffer lazily splits a sequence into chunks of a fixed size, and ForEach
 * eagerly runs an action on each item.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace EvvaZa.Core
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<IEnumerable<T>> Buffer<T>(this IEnumerable<T> source, int size)
        {
            var list = new List<T>(size);
            foreach (var item in source)
            {
                list.Add(item);
                if (list.Count == size)
                {
                    yield return list;
                    // A fresh list is needed because the yielded one now belongs to the caller,
                    // and reusing it would change chunks already returned.
                    list = new List<T>(size);
                }
            }
            // This emits the remainder: 7 items with size 3 give chunks of 3, 3 and 1. An empty
            // source yields no chunks.
            if (list.Count > 0)
            {
                yield return list;
            }
        }

        public static void ForEach<T>(this IEnumerable<T> @this, Action<T> action)
        {
            foreach (T item in @this)
            {
                action.Invoke(item);
            }
        }
    }
}
