/*
 * Extension methods that add to or remove from lists and dictionaries while holding a write lock.
 * One static lock is shared by every collection, so calls on unrelated collections also wait for
 * each other. Only the write lock is ever taken, so reads made outside these helpers take no lock.
 */
using System.Collections.Generic;
using System.Threading;

namespace Miberia.Common.SymbolTable;

public static class ThreadSafeExt
{
    /// <summary>
    /// The lock uses the default no-recursion policy, so calling one of these helpers while this
    /// thread already holds the lock throws LockRecursionException.
    /// </summary>
    private static readonly ReaderWriterLockSlim readerWriterLockSlim = new();

    public static void AddSafe<TList, TItem>(this TList list, TItem item) where TList : IList<TItem>
    {
        try
        {
            readerWriterLockSlim.EnterWriteLock();

            list.Add(item);
        }
        finally
        {
            readerWriterLockSlim.ExitWriteLock();
        }
    }

    public static bool AddSafe<TDictionary, TItemKey, TItemValue>(this TDictionary dictionary, TItemKey itemKey, TItemValue itemValue) where TDictionary : IDictionary<TItemKey, TItemValue>
    {
        try
        {
            readerWriterLockSlim.EnterWriteLock();

            // When the key already exists this returns false and leaves the dictionary unchanged,
            // where a plain Add would throw.
            return dictionary.TryAdd<TDictionary, TItemKey, TItemValue>(itemKey, itemValue);
        }
        finally
        {
            readerWriterLockSlim.ExitWriteLock();
        }
    }

    /// <summary>
    /// The ContainsKey check and the Add act as one step only because callers hold the write lock.
    /// </summary>
    private static bool TryAdd<TDictionary, TItemKey, TItemValue>(this TDictionary dictionary, TItemKey itemKey, TItemValue itemValue) where TDictionary : IDictionary<TItemKey, TItemValue>

    {
        if (!dictionary.ContainsKey(itemKey))
        {
            dictionary.Add(itemKey, itemValue);
            return true;
        }
        return false;
    }
    /// <summary>
    /// A missing key is ignored, so removing an absent key changes nothing.
    /// </summary>
    private static void TryRemove<TDictionary, TItemKey, TItemValue>(this TDictionary dictionary, TItemKey itemKey) where TDictionary : IDictionary<TItemKey, TItemValue>
    {
        if (dictionary.ContainsKey(itemKey))
        {
            dictionary.Remove(itemKey);
        }
    }

    public static void RemoveSafe<TDictionary, TItemKey, TItemValue>(this TDictionary dictionary, TItemKey itemKey) where TDictionary : IDictionary<TItemKey, TItemValue>
    {
        try
        {
            readerWriterLockSlim.EnterWriteLock();
            dictionary.TryRemove<TDictionary, TItemKey, TItemValue>(itemKey);
        }
        finally
        {
            readerWriterLockSlim.ExitWriteLock();
        }
    }

    public static void RemoveSafe<TList, TItem>(this TList list, TItem item) where TList : IList<TItem>
    {
        try
        {
            readerWriterLockSlim.EnterWriteLock();

            // Only the first matching item is removed, and whether anything was removed is not
            // reported.
            list.Remove(item);
        }
        finally
        {
            readerWriterLockSlim.ExitWriteLock();
        }
    }
}
