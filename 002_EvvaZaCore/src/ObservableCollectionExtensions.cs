/*
 * Sorts an ObservableCollection in place by moving items one by one rather than replacing the
 * collection, so observers receive Move notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace EvvaZa.Core
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Sort the given collection
        /// </summary>
        public static void Sort<T>(this ObservableCollection<T> collection, Func<T, T, int> comparison)
        {
            var sortableList = collection.ToList();
            sortableList.Sort(new Comparison<T>(comparison));

            for (int i = 0; i < sortableList.Count; i++)
            {
                // IndexOf is a linear search, which makes the loop quadratic, and items equal by
                // Equals are found at their first occurrence.
                collection.Move(collection.IndexOf(sortableList[i]), i);
            }
        }
    }
}
