/*
 * Extension methods that add to or remove from lists and dictionaries while holding the write side
 * of one static reader-writer lock. The lock is shared by every collection, so each guarded change
 * waits for every other guarded change, whichever collection it targets. Code that touches a
 * collection without these methods is not serialized with them.
 */
using System.Collections.Generic;
using System.Threading;

namespace Snowflake.Common.SymbolTable
{
	public static class ThreadSafeExt
	{
		/// <summary>
		/// The parameterless constructor sets NoRecursion, so a thread that already holds the lock
		/// and enters it again gets a LockRecursionException.
		/// </summary>
		private static readonly ReaderWriterLockSlim readerWriterLockSlim = new ReaderWriterLockSlim();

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

		public static void AddSafe<TDictionary, TItemKey, TItemValue>(this TDictionary dictionary, TItemKey itemKey, TItemValue itemValue) where TDictionary : IDictionary<TItemKey, TItemValue>
		{
			try
			{
				readerWriterLockSlim.EnterWriteLock();
				// Adding a key that is already present leaves the existing value in place instead
				// of throwing or overwriting it.
				dictionary.TryAdd<TDictionary, TItemKey, TItemValue>(itemKey, itemValue);
			}
			finally
			{
				readerWriterLockSlim.ExitWriteLock();
			}
		}

		private static void TryAdd<TDictionary, TItemKey, TItemValue>(this TDictionary dictionary, TItemKey itemKey, TItemValue itemValue) where TDictionary : IDictionary<TItemKey, TItemValue>
		{
			if (!dictionary.ContainsKey(itemKey))
			{
				dictionary.Add(itemKey, itemValue);
			}
		}

		private static void TryRemove<TDictionary, TItemKey, TItemValue>(this TDictionary dictionary, TItemKey itemKey) where TDictionary : IDictionary<TItemKey, TItemValue>
		{
			// Removing a missing key does nothing.
			if (dictionary.ContainsKey(itemKey))
			{
				dictionary.Remove(itemKey);
			}
		}

		public static void RemoveSafe<TDictionary, TItemKey, TItemValue>(this TDictionary dictionary, TItemKey itemKey) where TDictionary : IDictionary<TItemKey, TItemValue>
		{
			readerWriterLockSlim.EnterWriteLock();
			dictionary.TryRemove<TDictionary, TItemKey, TItemValue>(itemKey);
			readerWriterLockSlim.ExitWriteLock();
		}

		public static void RemoveSafe<TList, TItem>(this TList list, TItem item) where TList : IList<TItem>
		{
			readerWriterLockSlim.EnterWriteLock();
			// Removes only the first matching item, as IList.Remove does.
			list.Remove(item);
			readerWriterLockSlim.ExitWriteLock();
		}
	}
}
