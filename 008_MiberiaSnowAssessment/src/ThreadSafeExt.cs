/*
 * Extension methods that add to a list or a dictionary under one process-wide write lock. The lock
 * is shared by all collections, so adds to unrelated collections wait on each other, and only
 * these adds take it.
 */
using System.Collections.Generic;
using System.Threading;

namespace Miberia.Snow.Assessment
{
    public static class ThreadSafeExt
    {
        static readonly ReaderWriterLockSlim readerWriterLockSlim = new ReaderWriterLockSlim();

        public static void AddSafe<TList, TItem>(this TList list, TItem item)
            where TList : IList<TItem>
        {
            readerWriterLockSlim.EnterWriteLock();
            list.Add(item);
            readerWriterLockSlim.ExitWriteLock();
        }

        /// <summary>
        /// A key that is already present keeps its value and the new one is dropped, instead of
        /// throwing as Dictionary.Add would.
        /// </summary>
        public static void AddSafe<TDictionary, TItemKey, TItemValue>(this TDictionary dictionary, TItemKey itemKey, TItemValue itemValue)
            where TDictionary : IDictionary<TItemKey, TItemValue>
        {
            readerWriterLockSlim.EnterWriteLock();
            dictionary.TryAdd(itemKey, itemValue);
            readerWriterLockSlim.ExitWriteLock();
        }

        /// <summary>
        /// Private helper that is called from AddSafe while the write lock is held.
        /// </summary>
        static void TryAdd<TDictionary, TItemKey, TItemValue>(this TDictionary dictionary, TItemKey itemKey, TItemValue itemValue)
            where TDictionary : IDictionary<TItemKey, TItemValue>
        {
            if (dictionary.ContainsKey(itemKey))
                return;
            dictionary.Add(itemKey, itemValue);
        }
    }
}
