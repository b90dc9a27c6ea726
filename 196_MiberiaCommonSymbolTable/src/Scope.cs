/*
 * Holds one level of a symbol table: plain symbols keyed by ISymbolKey, named child scopes keyed
 * the same way, and unnamed child scopes in a list, all guarded by one lock. GetSymbol records the
 * scope and key as visited in a shared SymbolResolutionContext, then tries a qualified key by
 * resolving its parent first, then a named child scope (loaded through the repository when not in
 * memory), then a local symbol. Edits go through the nested Builder, which forwards to the wrapped
 * scope, tracks changes, and on Close copies the collections into a clone that it stores in the
 * repository. The serializers write and read the three collections and the two names in one fixed
 * order.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Common.SymbolTable
{
	public class Scope : RepositoryItem, IScope, ICompositeRepositoryItem
	{
		private string _scopeName;
		private Repository _repo;
		/// <summary>
		/// Given a GUID string on first use by GetItemName; CreateNewItem copies it, so a stored
		/// clone keeps the same item name as its scratch scope.
		/// </summary>
		private string _itemName;
		/// <summary>
		/// One lock for _symbols, _namedScopes, Scopes and _scopesHardRefs; every add, remove and
		/// copy helper below takes it.
		/// </summary>
		private readonly object _collectionsLock = new object();
		private Dictionary<ISymbolKey, ISymbol> _symbols = new Dictionary<ISymbolKey, ISymbol>();
		/// <summary>
		/// At most one entry per key; when a second scope arrives for a key, ReplacesNamedScope
		/// decides which one stays.
		/// </summary>
		private Dictionary<ISymbolKey, ScopeRef> _namedScopes = new Dictionary<ISymbolKey, ScopeRef>();
		/// <summary>
		/// Strong references to in-memory child scopes, returned by the composite enumerator; code
		/// paths allow a null list and AddHardRefLocked recreates it.
		/// </summary>
		private List<IScope> _scopesHardRefs = new List<IScope>();

		/// <summary>
		/// When false, Serialize returns null for this scope, so a parent's output leaves it out.
		/// </summary>
		protected internal virtual bool ShouldSerialize { get; set; } = true;

		/// <summary>
		/// Used by ScopeSerializer.CreateObject; Scopes stays null until DeserializeItem assigns
		/// it.
		/// </summary>
		protected Scope()
		{
		}

		/// <summary>
		/// Used by CreateClone; with no repository, adding a repository-aware symbol throws until
		/// SetRepository is called.
		/// </summary>
		protected internal Scope(string scopeName)
		{
			_scopeName = scopeName;
			Scopes = new List<ScopeRef>();
		}

		protected internal Scope(Repository repo)
		{
			_repo = repo;
			Scopes = new List<ScopeRef>();
		}
		
		protected internal Scope(Repository repo, string itemName)
		{
			_repo = repo;
			_itemName = itemName;
			Scopes = new List<ScopeRef>();
		}

		public string ScopeName => _scopeName;

		public override string GetItemName()
		{
			if (_itemName == null)
			{
				// Benign race: two threads may compute different GUIDs;
				// only one wins via CAS.
				System.Threading.Interlocked.CompareExchange(ref _itemName, System.Guid.NewGuid().ToString(), null);
			}
			// Reads the field again instead of returning the new GUID, so a thread that lost the
			// exchange still returns the winning value.
			return _itemName;
		}

		/// <summary>
		/// Pass stored as true when this scope already exists in the repository; Close then writes
		/// only after an edit.
		/// </summary>
		public IScopeBuilder ToBuilder(bool stored)
		{
			return new Builder(this, stored);
		}

		void IRepositoryAwareObject.SetRepository(Repository repo)
		{
			_repo = repo;
		}
		protected Repository Repository => _repo;
		/// <summary>
		/// Subclasses returning false skip giving added symbols a repository, so adding works with
		/// no repository set.
		/// </summary>
		protected virtual bool NeedsStorage => true;

		protected internal IList<ScopeRef> Scopes { get; private set; }

		/// <summary>
		/// Live view of the dictionary values, read without taking the lock; NamedSymbolsSnapshot
		/// copies under the lock.
		/// </summary>
		public virtual IEnumerable<ISymbol> Symbols => _symbols.Values;

		/// <summary>
		/// Lazy: yields non-null local symbols, then named child scopes; refs not in memory are
		/// loaded through the repository, and with no repository they come back null and are
		/// skipped.
		/// </summary>
		public IEnumerable<ISymbol> NamedSymbols()
		{
			foreach (ISymbol symbol in Symbols)
			{
				if (symbol != null)
				{
					yield return symbol;
				}
			}

			foreach (IScope scope in GetNamedScopes())
			{
				if (scope != null)
				{
					yield return scope as ISymbol;
				}
			}
		}

		/// <summary>
		/// Returns a consistent snapshot of symbols and named scopes registered in memory.
		/// The collections are captured under <c>_collectionsLock</c>, so concurrent mutations
		/// will not cause <see cref="InvalidOperationException"/>.
		/// </summary>
		public IReadOnlyList<ISymbol> NamedSymbolsSnapshot()
		{
			ISymbol[] symbols = Array.Empty<ISymbol>();
			ScopeRef[] namedScopeRefs = Array.Empty<ScopeRef>();

			// Only the copy runs under the lock; turning refs into scopes may load from the
			// repository, so that happens after the lock is released.
			ReadLocked(() =>
			{
				symbols = Symbols.ToArray();
				namedScopeRefs = _namedScopes.Values.ToArray();
			});

			List<ISymbol> snapshot = new List<ISymbol>();
			snapshot.AddRange(symbols.Where(symbol => symbol != null));
			snapshot.AddRange(GetScopesFromScopeRefs(namedScopeRefs).OfType<ISymbol>());

			return snapshot.AsReadOnly();
		}

		public object Serialize(bool isRoot = false)
		{
			// Reference equality means only the same object counts as visited; seeding with this
			// skips a child that points back to the root.
			HashSet<object> ancestors = new HashSet<object>(ReferenceEqualityComparer.Instance) { this };
			return Serialize(isRoot, ancestors);
		}

		/// <summary>
		/// Children come first, each child's output flattened when it is a sequence, otherwise
		/// appended; e.g. a child giving X and another giving [Y, Z] yield [X, Y, Z]. A root
		/// returns just that list; other scopes add their local symbol values and wrap the result
		/// through ISerializableSymbol.
		/// </summary>
		private object Serialize(bool isRoot, HashSet<object> ancestors)
		{
			if (!ShouldSerialize)
			{
				return null;
			}

			List<object> symbols = new List<object>();

			foreach (IScope scope in GetAllScopes())
			{
				object scopeValue = null;
				// A failed Add means the scope is already on the current path and is skipped;
				// removing it in finally lets a shared child still serialize under another branch.
				if (scope is Scope concreteScope && ancestors.Add(concreteScope))
				{
					try
					{
						scopeValue = concreteScope.Serialize(false, ancestors);
					}
					finally
					{
						ancestors.Remove(concreteScope);
					}
				}

				if (scopeValue != null)
				{
					if (scopeValue is IEnumerable<object> scopeEnumerable)
					{
						symbols.AddRange(scopeEnumerable);
					}
					else
					{
						symbols.Add(scopeValue);
					}
				}
			}

			if (isRoot)
			{
				return symbols;
			}

			foreach (KeyValuePair<ISymbolKey, ISymbol> pair in _symbols)
			{
				try
				{
					object serializableSymbolValue = GetSerializableSymbolValue(pair);
					if (serializableSymbolValue != null)
					{
						symbols.Add(serializableSymbolValue);
					}
				}
				catch (Exception)
				{
					// The fallback entry records only the key, so the output still lists a symbol
					// whose value could not be read.
					symbols.Add(new { Key = pair.Key?.Key });
				}
			}

			if (this is ISerializableSymbol serializable)
			{
				return serializable.Serialize(ScopeName, symbols);
			}

			// A non-root scope that is not ISerializableSymbol returns null, so its children's
			// output is not passed up either.
			return null;
		}

		public IEnumerable<IScope> GetScopes()
		{
			return GetScopesFromScopeRefs(Scopes);
		}

		/// <summary>
		/// A context is created only at the top-level call and is passed down through qualified and
		/// nested lookups, so one visited set spans the whole resolution.
		/// </summary>
		public ISymbol GetSymbol(ISymbolKey symbolKey, SymbolResolutionContext context = null, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
		{
			if (symbolKey == null)
			{
				return null;
			}

			SymbolResolutionContext resolutionContext = context ?? new SymbolResolutionContext();

			if (!resolutionContext.TryMarkVisited(this, symbolKey))
			{
				resolutionContext.Logger?.LogWarning("Cycle detected while resolving symbol key '{Key}'", symbolKey.Key);
				return null;
			}

			try
			{
				return TryResolve(symbolKey, resolutionContext, exceptionHandler, cancellationToken);
			}
			finally
			{
				// Unmarking in finally means the pair counts as visited only while this call runs,
				// so a sibling path may look it up again.
				resolutionContext.UnmarkVisited(this, symbolKey);
			}
		}
		/// <summary>
		/// Any exception, cancellation included, is logged and becomes null, so callers see failure
		/// and not-found alike.
		/// </summary>
		private ISymbol TryResolve(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
		{
			try
			{
				return ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken);
			}
			catch (Exception error)
			{
				context.Logger?.LogError("Error trying to solve: '{key}': {error}", symbolKey.Key,error.Message);
				return null;
			}
		}

		/// <summary>
		/// A qualified key tries parent-then-child first; if that gives null, the same key is tried
		/// as a named scope and then as a local symbol. A key naming both a child scope and a local
		/// symbol returns the scope.
		/// </summary>
		protected virtual ISymbol ResolveSymbol(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
		{
			ISymbol symbol = TryGetAsQualifiedSymbol(symbolKey, context, exceptionHandler, cancellationToken);
			if (symbol != null)
			{
				return symbol;
			}
			
			return TryGetAsNamedContext(symbolKey, exceptionHandler, cancellationToken) ?? TryGetAsLocalSymbol(symbolKey);
		}

		internal void AddSymbol(ISymbol symbol)
		{
			AddSymbol(symbol, true);
		}

		/// <summary>
		/// Scope symbols go to AddScopeSymbol, whose bool result is ignored here, so a rejected
		/// named scope is dropped without notice; for plain symbols AddLocked keeps the first
		/// symbol stored under a key.
		/// </summary>
		internal void AddSymbol(ISymbol symbol, bool addToHardRefs)
		{
			if (symbol == null)
			{
				throw new ArgumentException("Symbol parameter can not be null");
			}

			if(NeedsStorage && symbol is IRepositoryAwareObject repoAware)
			{
				repoAware.SetRepository(_repo ?? throw new ArgumentNullException("repo", "This symbol's repository must be set before adding unmanaged symbols to it"));
			}
			
			if(symbol is IScopeSymbol scopeSymbol)
			{
				AddScopeSymbol(scopeSymbol, addToHardRefs);
			}
			else
			{
				AddLocked(_symbols, symbol.Key, symbol);
			}
		}

		/// <summary>
		/// Same repository rules as AddSymbol, but reports whether the named-scope rules accepted
		/// the scope.
		/// </summary>
		internal bool TryAddScopeSymbol(IScopeSymbol scope)
		{
			if (scope == null)
			{
				throw new ArgumentException("Scope parameter can not be null");
			}

			if (NeedsStorage && scope is IRepositoryAwareObject repoAware)
			{
				repoAware.SetRepository(_repo ?? throw new ArgumentNullException("repo", "This symbol's repository must be set before adding unmanaged symbols to it"));
			}

			return AddScopeSymbol(scope);
		}

		/// <summary>
		/// Always treated as unnamed: appended to Scopes and to the hard refs whatever key the
		/// scope has.
		/// </summary>
		internal void AddScope(IScope newScope)
		{
            newScope.SetRepository(_repo);
			ScopeRef refe = new ScopeRef(newScope);
			AddLocked(Scopes, refe);
			AddHardRefLocked(newScope);
		}

		/// <summary>
		/// The ref wraps the builder rather than the scope, and no hard reference is added; a scope
		/// without a key is always accepted.
		/// </summary>
		internal bool AddScope(IScopeBuilder child)
		{
            child.SetRepository(_repo);
			IScope scopeObject = child.ToScope();
			ISymbolKey key = (scopeObject as IScopeSymbol)?.Key;
			ScopeRef refe = CreateScopeRef(child, scopeObject as IScopeSymbol);

			if(key == null)
			{
				AddLocked(Scopes, refe);
				return true;
			}

			return TryAddNamedScope(key, refe);
		}

		private static ScopeRef CreateScopeRef(IScopeBuilder child, IScopeSymbol scopeSymbol)
		{
			ScopeRef refe = new ScopeRef(child);

			if (scopeSymbol != null && scopeSymbol.IsProvided)
			{
				refe.IsProvided = true;
			}

			return refe;
		}

		/// <summary>
		/// The lookup and replacement run under one lock; a replaced in-memory scope also leaves
		/// the hard refs, so the composite enumerator stops returning it.
		/// </summary>
		private bool TryAddNamedScope(ISymbolKey key, ScopeRef scopeRef)
		{
			lock (_collectionsLock)
			{
				if (!_namedScopes.TryGetValue(key, out ScopeRef existingScopeRef))
				{
					_namedScopes.Add(key, scopeRef);
					return true;
				}

				if (ReplacesNamedScope(existingScopeRef, scopeRef))
				{
					_namedScopes[key] = scopeRef;
					IScope replacedScope = existingScopeRef.Item;
					if (replacedScope != null)
					{
						_scopesHardRefs?.Remove(replacedScope);
					}
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Example: existing provided, incoming ordinary gives true and the incoming scope takes
		/// the key; both ordinary gives false and the first one stays; an incoming provided scope
		/// never wins.
		/// </summary>
		private static bool ReplacesNamedScope(ScopeRef existing, ScopeRef incoming)
		{
			// A provided or built-in catalog scope never replaces an existing entry.
			if (incoming.IsProvided || IsBuiltInCatalog(incoming))
			{
				return false;
			}
			// Any other scope replaces a provided or built-in catalog entry.
			return existing.IsProvided || IsBuiltInCatalog(existing);
		}

		/// <summary>
		/// Only a loaded Item can be checked; a ref whose Item is null never counts as a built-in
		/// catalog.
		/// </summary>
		private static bool IsBuiltInCatalog(ScopeRef scopeRef)
		{
			return scopeRef.Item is IScopeSymbol scopeSymbol && scopeSymbol.IsBuiltInCatalogObject;
		}

		/// <summary>
		/// Enumerates unnamed scope refs only; named scopes live in _namedScopes.
		/// </summary>
		public IEnumerator<ScopeRef> GetEnumerator()
		{
			return Scopes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Scopes.GetEnumerator();
		}

		private bool AddScopeSymbol(IScopeSymbol scope)
		{
			return AddScopeSymbol(scope, true);
		}

		/// <summary>
		/// IsProvided is copied onto the ref so ReplacesNamedScope can read it without loading the
		/// scope; the hard reference is added only after insertion succeeds.
		/// </summary>
		private bool AddScopeSymbol(IScopeSymbol scope, bool addToHardRefs)
		{
            scope.SetRepository(_repo);
			
			ScopeRef refe = new ScopeRef(scope);
			
			if (scope.IsProvided)
			{
				refe.IsProvided = true;
			}

			if (scope.Key == null)
			{
				AddLocked(Scopes, refe);
			}
			else if (!TryAddNamedScope(scope.Key, refe))
			{
				return false;
			}

			if (addToHardRefs)
			{
				AddHardRefLocked(scope);
			}

			return true;
		}

		/// <summary>
		/// The check and the read share one lock, so the key cannot be removed between them.
		/// </summary>
		private ISymbol TryGetAsLocalSymbol(ISymbolKey symbolKey)
		{
			lock (_collectionsLock)
			{
				if (_symbols.ContainsKey(symbolKey))
				{
					return _symbols[symbolKey];
				}
			}

			return null;
		}

		/// <summary>
		/// The lock covers only the dictionary read; loading the scope from the repository runs
		/// outside it.
		/// </summary>
		private ISymbol TryGetAsNamedContext(ISymbolKey symbolKey, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
		{
			ScopeRef item;
			bool found;
			lock (_collectionsLock)
			{
				found = _namedScopes.TryGetValue(symbolKey, out item);
			}

			if (found)
			{
				return (ISymbol)(item.Item ?? item.GetItem(_repo, exceptionHandler, cancellationToken));
			}
			
			return null;
		}

		/// <summary>
		/// Goes through the virtual qualified overload, which calls GetSymbol again and so shares
		/// the cycle tracking.
		/// </summary>
		private ISymbol TryGetAsQualifiedSymbol(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
		{
			if (symbolKey is IQualifiedSymbolKey qualified)
			{
				return GetSymbol(qualified, context, exceptionHandler, cancellationToken);
			}
			
			return null;
		}

		/// <summary>
		/// Unnamed refs match by reference against their loaded Item, so an unloaded ref never
		/// matches and only the first match goes; named ones are removed by key whatever scope
		/// holds it. The hard reference is dropped in both cases.
		/// </summary>
		private void RemoveScopeSymbol(IScopeSymbol scopeSymbol)
		{
			if (scopeSymbol.Key == null)
			{
				lock (_collectionsLock)
				{
					for (int i = 0; i < Scopes.Count; i++)
					{
						if (ReferenceEquals(Scopes[i].Item, scopeSymbol))
						{
							Scopes.RemoveAt(i);
							break;
						}
					}
				}
			}
			else
			{
				RemoveLocked(_namedScopes, scopeSymbol.Key);
			}
			lock (_collectionsLock) _scopesHardRefs?.Remove(scopeSymbol);
		}

		/// <summary>
		/// The parent key is resolved in this scope with cycle checking; if the result is not a
		/// scope, the answer is null, otherwise the pruned key is resolved inside it with the same
		/// context.
		/// </summary>
		protected virtual ISymbol GetSymbol(IQualifiedSymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
		{
			ISymbol symbol = null;
			if (GetSymbol(symbolKey.ParentKey, context, exceptionHandler, cancellationToken) is IScope scope)
			{
				symbol = scope.GetSymbol(symbolKey.PruneParent(), context, exceptionHandler, cancellationToken);
			}
			
			return symbol;
		}

		internal void RemoveSymbol(ISymbol symbol)
		{
			if (symbol == null)
			{
				throw new ArgumentException("Symbol parameter can not be null");
			}
			
			if(symbol is IScopeSymbol scopeSymbol)
			{
				RemoveScopeSymbol(scopeSymbol);
			}
			else
			{
				RemoveLocked(_symbols, symbol.Key);
			}
		}

		/// <summary>
		/// Lazy; refs not in memory load through the repository, and with no repository they yield
		/// null.
		/// </summary>
		protected internal IEnumerable<IScope> GetNamedScopes()
		{
			return GetScopesFromScopeRefs(_namedScopes.Values);
		}

		/// <summary>
		/// Subclasses override to keep their own type and fields; CreateNewItem then overwrites the
		/// clone's collections.
		/// </summary>
		protected virtual Scope CreateClone()
		{
			return new Scope(_scopeName);
		}

		/// <summary>
		/// Yields only hard-referenced child scopes, never plain symbols or unloaded refs.
		/// </summary>
		IEnumerator<IRepositoryItem> ICompositeRepositoryItem.GetEnumerator()
		{
			return (_scopesHardRefs ?? new List<IRepositoryItem>() as IEnumerable<IRepositoryItem>).GetEnumerator();
		}

		/// <summary>
		/// Symbols that are not ISerializableSymbol give null, which Serialize skips.
		/// </summary>
		private object GetSerializableSymbolValue(KeyValuePair<ISymbolKey, ISymbol> keyValuePair)
		{
			return (keyValuePair.Value as ISerializableSymbol)?.GetSymbolValue();
		}

		private IEnumerable<IScope> GetScopesFromScopeRefs(IEnumerable<ScopeRef> scopeRefs)
		{
			return GetScopesFromScopeRefs(scopeRefs, SkipUnstoredScope);
		}

		/// <summary>
		/// A loaded Item is returned as is; otherwise it is loaded with the handler, or null when
		/// there is no repository, so callers filter nulls.
		/// </summary>
		private IEnumerable<IScope> GetScopesFromScopeRefs(IEnumerable<ScopeRef> scopeRefs, ExceptionHandler exceptionHandler)
		{
			foreach (ScopeRef scopeRef in scopeRefs)
			{
				yield return scopeRef.Item ?? (_repo == null
					? null
					: scopeRef.GetItem(_repo, exceptionHandler));
			}
		}

		/// <summary>
		/// Never loads: loaded named scopes, then hard refs (or loaded unnamed refs when the hard
		/// list is null), then symbols that are scopes. A named scope added by AddScopeSymbol is
		/// yielded twice, once as named and once as a hard reference.
		/// </summary>
		internal IEnumerable<IScope> GetInMemoryChildScopes()
		{
			foreach (ScopeRef scopeRef in _namedScopes.Values)
			{
				if (scopeRef.Item != null)
				{
					yield return scopeRef.Item;
				}
			}

			if (_scopesHardRefs != null)
			{
				foreach (IScope scope in _scopesHardRefs)
				{
					if (scope != null)
					{
						yield return scope;
					}
				}
			}
			else
			{
				foreach (ScopeRef scopeRef in Scopes)
				{
					if (scopeRef.Item != null)
					{
						yield return scopeRef.Item;
					}
				}
			}

			foreach (ISymbol symbol in _symbols.Values)
			{
				if (symbol is IScope scope)
				{
					yield return scope;
				}
			}
		}

		internal IEnumerable<IScope> StoredChildScopes()
		{
			foreach (IScope scope in GetAllScopes())
			{
				if (scope != null)
				{
					yield return scope;
				}
			}
		}

		/// <summary>
		/// Built into a list, so every load happens here, named scopes before unnamed ones.
		/// </summary>
		private IEnumerable<IScope> GetAllScopes()
		{
			List<IScope> children = new List<IScope>(GetScopesFromScopeRefs(_namedScopes.Values, SkipUnstoredScope));
			children.AddRange(GetScopesFromScopeRefs(Scopes, SkipUnstoredScope));
			return children;
		}

		/// <summary>
		/// Passed to ScopeRef.GetItem as the handler; it answers true only for
		/// InvalidOperationException.
		/// </summary>
		private static bool SkipUnstoredScope(object sender, Exception exception)
		{
			return exception is InvalidOperationException;
		}

		/// <summary>
		/// The first value for a key wins; a duplicate returns false, which callers here ignore.
		/// </summary>
		private bool AddLocked<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
		{
			lock (_collectionsLock)
			{
				if (dictionary.ContainsKey(key))
					return false;
				dictionary.Add(key, value);
				return true;
			}
		}

		private void AddLocked<TItem>(IList<TItem> list, TItem item)
		{
			lock (_collectionsLock) list.Add(item);
		}

		private void AddHardRefLocked(IScope scope)
		{
			lock (_collectionsLock)
			{
				if (_scopesHardRefs == null) _scopesHardRefs = new List<IScope>();
				_scopesHardRefs.Add(scope);
			}
		}

		private void RemoveLocked<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key)
		{
			lock (_collectionsLock) dictionary.Remove(key);
		}

		/// <summary>
		/// Lets the Builder and the serializers copy collections under this scope's lock.
		/// </summary>
		private void ReadLocked(Action read)
		{
			lock (_collectionsLock)
			{
				read();
			}
		}

		[ExcludeFromCodeCoverage]
		protected override RepositoryItemBuilder CreateBuilder()
		{
			return new Builder(this);
		}

		/// <summary>
		/// Every read and edit goes straight to the scratch scope, so changes show at once; only
		/// Close makes a separate copy for storage.
		/// </summary>
		public sealed class Builder : RepositoryItemBuilder, IScopeBuilder
		{
			private bool _stored;
			private bool _modified;

			/// <summary>
			/// stored false means Close stores the scope as new with a default id.
			/// </summary>
			internal Builder(Scope scratch, bool stored = false) : base(scratch)
			{
				_stored = stored;
			}

			internal Scope Scratch => (Scope)origin;

			public UniqueId Id => Scratch.Id;


			public string GetItemName()
			{
				return Scratch.GetItemName();
			}

			void IRepositoryAwareObject.SetRepository(Repository repo)
			{
				((IRepositoryAwareObject)Scratch).SetRepository(repo);
			}

			public IEnumerator<ScopeRef> GetEnumerator()
			{
				return ((IEnumerable<ScopeRef>)Scratch).GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable)Scratch).GetEnumerator();
			}

			public string ScopeName => Scratch.ScopeName;

			public IEnumerable<ISymbol> Symbols => Scratch.Symbols;

			public ISymbol GetSymbol(ISymbolKey symbolKey, SymbolResolutionContext context = null, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
			{
				return Scratch.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);
			}

			public IEnumerable<ISymbol> NamedSymbols() => Scratch.NamedSymbols();

			public object Serialize(bool isRoot = false)
			{
				return Scratch.Serialize(isRoot);
			}

			public IEnumerable<IScope> GetScopes()
			{
				return Scratch.GetScopes();
			}

			/// <summary>
			/// Sets _modified even when a duplicate plain symbol was ignored; the Try and
			/// builder-based AddScope variants set it only on success.
			/// </summary>
			public void AddSymbol(ISymbol symbol)
			{
				Scratch.AddSymbol(symbol);
				_modified = true;
			}

			public void AddSymbol(ISymbol symbol, bool addToHardRefs)
			{
				Scratch.AddSymbol(symbol, addToHardRefs);
				_modified = true;
			}

			public bool TryAddScopeSymbol(IScopeSymbol scope)
			{
				bool added = Scratch.TryAddScopeSymbol(scope);
				if (added)
				{
					_modified = true;
				}
				return added;
			}

			public void AddScope(IScope newScope)
			{
				Scratch.AddScope(newScope);
				_modified = true;
			}

			public bool AddScope(IScopeBuilder child)
			{
				bool added = Scratch.AddScope(child);
				if (added)
				{
					_modified = true;
				}
				return added;
			}

			public void RemoveSymbol(ISymbol symbol)
			{
				Scratch.RemoveSymbol(symbol);
				_modified = true;
			}

			/// <summary>
			/// Forces a store even when nothing changed.
			/// </summary>
			internal void PersistAsRevision(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
			{
				_modified = true;
				Close(exceptionHandler, cancellationToken);
			}

			public IScope ToScope()
			{
				return Scratch;
			}

			public T As<T>() where T : class
			{
				return Scratch as T;
			}

			/// <summary>
			/// Returns itself; the argument is ignored and the current stored state stays.
			/// </summary>
			public IScopeBuilder ToBuilder(bool stored)
			{
				return this;
			}

			internal bool IsStored => _stored;

			/// <summary>
			/// Always false for an unstored builder; Close stores an unstored scope without asking
			/// this.
			/// </summary>
			protected override bool IsModified()
			{
				return _stored && _modified;
			}

			/// <summary>
			/// Only the containers are new: the clone shares the symbol and ScopeRef objects with
			/// the scratch scope, copied under its lock.
			/// </summary>
			protected override RepositoryItem CreateNewItem()
			{
				Scope src = Scratch;
				Scope clone = src.CreateClone();
				clone._itemName = src.GetItemName();
				src.ReadLocked(() =>
				{
					clone._symbols = new Dictionary<ISymbolKey, ISymbol>(src._symbols);
					clone._namedScopes = new Dictionary<ISymbolKey, ScopeRef>(src._namedScopes);
					clone.Scopes = new List<ScopeRef>(src.Scopes);
					clone._scopesHardRefs = src._scopesHardRefs != null
						? new List<IScope>(src._scopesHardRefs)
						: null;
				});
				FinishChildRefs(clone);
				return clone;
			}

			/// <summary>
			/// These ScopeRef instances are the same ones the scratch scope holds, since
			/// CreateNewItem copied only the containers.
			/// </summary>
			private static void FinishChildRefs(Scope clone)
			{
				foreach (ScopeRef namedRef in clone._namedScopes.Values)
				{
					namedRef.Finish();
				}

				foreach (ScopeRef hardRef in clone.Scopes)
				{
					hardRef.Finish();
				}
			}

			/// <summary>
			/// Returns early with no repository, with ignoreChanges, or when stored and unchanged;
			/// otherwise a stored builder keeps the scratch Id and a new one passes a default id,
			/// and afterwards the builder counts as stored and unchanged.
			/// </summary>
			public void Close(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default, bool ignoreChanges = false, bool closeNestedScopes = false)
			{
				var docRepo = Scratch.Repository;

				if (docRepo == null || ignoreChanges)
				{
					return;
				}

				if (_stored && !_modified)
				{
					return;
				}

				Scope item = (Scope)base.Build();
				if (item == null)
				{
					return;
				}

				UniqueId id = _stored ? Scratch.Id : default(UniqueId);
				// Locking on the repository object keeps Store calls from these builders one at a
				// time.
				lock (docRepo)
				{
					docRepo.Store(item, id, exceptionHandler, cancellationToken);
				}

				_stored = true;
				_modified = false;
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		protected class ScopeSerializer : ScopeItemSerializer<Scope>
		{
			public override long Key => 636969851532483203L;

			/// <summary>
			/// The empty scope is filled in by DeserializeItem.
			/// </summary>
			protected override Scope CreateObject(SerializerContext ctx)
			{
				return new Scope();
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		protected abstract class ScopeItemSerializer<T> : Serializer<T> where T:Scope
		{
			/// <summary>
			/// The read order must match SerializeItem: symbols, named scopes, scope list, scope
			/// name, item name, then subclass data.
			/// </summary>
			protected sealed override void DeserializeItem(T node, SerializerContext ctx)
			{
				node._symbols = ctx.ReadCollection(n => new Dictionary<ISymbolKey, ISymbol>(n), ctx => (ISymbolKey)ctx.Read(), ctx => (ISymbol)ctx.Read());
				node._namedScopes = ctx.ReadCollection(n => new Dictionary<ISymbolKey, ScopeRef>(n), ctx => (ISymbolKey)ctx.Read(), ctx => (ScopeRef)ctx.Read());
				node.Scopes = ctx.ReadCollection(n => new List<ScopeRef>(n), (n,collection,ctx) =>  collection.Add((ScopeRef)ctx.Read()));
				node._scopeName = (string)ctx.Read();
				node._itemName = (string)ctx.Read();
				DeserializeScope(node, ctx);
			}

			protected virtual void DeserializeScope(T node, SerializerContext ctx)
			{
				
			}

			/// <summary>
			/// Collections are written under the lock and names after it; GetItemName assigns a
			/// GUID if none exists, so the written item name is never null.
			/// </summary>
			protected sealed override void SerializeItem(T node, SerializerContext ctx)
			{
				node.ReadLocked(() =>
				{
					ctx.Write<ISymbolKey, ISymbol>(node._symbols, (k, ctx) => ctx.Write(k), (v, ctx) => ctx.Write(v));
					ctx.Write<ISymbolKey, ScopeRef>(node._namedScopes, (k, ctx) => ctx.Write(k), (v, ctx) => ctx.Write(v));
					ctx.Write<ScopeRef>(node.Scopes, (e,ctx) => ctx.Write(e));
				});
				ctx.Write(node._scopeName);
				ctx.Write(node.GetItemName());
				SerializeScope(node, ctx);
			}

			protected virtual void SerializeScope(T node, SerializerContext ctx)
			{
				
			}
		}
	}
}
