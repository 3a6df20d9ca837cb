/*
 * Copies a possibly changing sequence into a list, retrying when enumeration fails because another
 * thread modified it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvvaZa.Core
{
    internal static class FileSynchronizationHelper
    {
        internal static List<T> CreateStableSnapshot<T>(IEnumerable<T> source, string context)
        {
            if (source == null)
            {
                return new List<T>();
            }

            const int MAX_ATTEMPTS = 3;
            // Three attempts are made. The first two mutation failures are logged and the thread
            // yields; the third logs a warning and returns an empty list. A null source also gives
            // an empty list.
            for (int attempt = 0; attempt < MAX_ATTEMPTS; attempt++)
            {
                try
                {
                    return source.ToList();
                }
                catch (Exception ex) when (IsSnapshotMutationException(ex) && attempt < MAX_ATTEMPTS - 1)
                {
                    Logging.Debug(ex);
                    // Yielding gives the modifying thread a chance to finish before the next copy.
                    System.Threading.Thread.Yield();
                }
                catch (Exception ex) when (IsSnapshotMutationException(ex))
                {
                    Logging.Debug(ex);
                    Logging.Warning($"{nameof(FileSynchronizationHelper)}.{context} - Failed to snapshot collection: {ex}");
                    return new List<T>();
                }
            }

            return new List<T>();
        }

        /// <summary>
        /// Only these two exception types count as mutation; any other exception from enumeration
        /// propagates to the caller.
        /// </summary>
        private static bool IsSnapshotMutationException(Exception ex) =>
            ex is InvalidOperationException || ex is ArgumentException;
    }
}
