/*
 * Defines a contract for state slices that store into and restore from a repository. It also gives
 * static helpers that run every slice in the given sequence, read one typed item, and reload a set
 * of keys into a concurrent dictionary.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Store;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// One slice of persistent state that can be stored to and restored from a repository.
    /// </summary>
    public interface ILineageCheckpointState
    {
        void Store(Repository repository);

        void Restore(Repository repository);
    }

    public static class LineageCheckpoint
    {
        public static void Store(Repository repository, IEnumerable<ILineageCheckpointState> states)
        {
            foreach (var state in states)
            {
                state.Store(repository);
            }
        }

        public static void Restore(Repository repository, IEnumerable<ILineageCheckpointState> states)
        {
            foreach (var state in states)
            {
                state.Restore(repository);
            }
        }

        public static bool TryRetrieve<T>(Repository repository, string itemName, [MaybeNullWhen(false)] out T data)
        {
            // Succeeds only when the stored item is a RepositoryItem of exactly T with non-null
            // Data; an absent item or a different T gives false and default.
            if (repository.RetrieveStored(itemName) is RepositoryItem<T> { Data: { } item })
            {
                data = item;
                return true;
            }

            data = default;
            return false;
        }

        /// <summary>
        /// The dictionary serves as a set whose byte values are ignored; stored keys are added to
        /// whatever it holds, and TryAdd skips keys already present.
        /// </summary>
        public static void RestoreKeys<T>(Repository repository, string itemName, ConcurrentDictionary<T, byte> keys)
        {
            if (!TryRetrieve<List<T>>(repository, itemName, out var stored))
            {
                return;
            }

            foreach (var key in stored)
            {
                keys.TryAdd(key, 0);
            }
        }
    }
}
