/*
 * Keeps a repository-stored scope with plain symbols keyed by ISymbolKey, named child scopes held
 * through ScopeRef, and a separate list of unnamed child scopes. GetSymbol tries a qualified key
 * first, resolving its first part to a scope and asking that scope for the rest. It then tries
 * named scopes and finally plain symbols. Added child scopes are also held strongly until Close
 * stores this scope and them. The nested serializers write and read the collections and the name
 * in one fixed order, and subclasses append data through SerializeScope and DeserializeScope.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Snowflake.Common.SymbolTable
{
  public class Scope : RepositoryItem, IScope
  {
    /// <summary>
    /// Holds plain symbols only; symbols that are IScopeSymbol go to namedScopes instead.
    /// </summary>
    private Dictionary<ISymbolKey, ISymbol> symbols = new Dictionary<ISymbolKey, ISymbol>();
    /// <summary>
    /// Named child scopes kept as references; the scope is loaded from the repository only when no
    /// item is held.
    /// </summary>
    private Dictionary<ISymbolKey, ScopeRef> namedScopes = new Dictionary<ISymbolKey, ScopeRef>();
    /// <summary>
    /// Strong references to scopes added since the last Close; set to null by Close and recreated
    /// on the next add.
    /// </summary>
    private List<IScope> scopesHardRefs = new List<IScope>();

    private string scopeName;
    private Repository repo;
    private bool closing;

    /// <summary>
    /// Used by the serializer; Scopes is set later by DeserializeItem.
    /// </summary>
    protected Scope() { }

    protected Scope(string scopeName)
    {
      this.scopeName = scopeName;
      this.Scopes = new List<ScopeRef>();
    }

    /// <summary>
    /// Used by RepositoryConnector to build a root scope.
    /// </summary>
    protected internal Scope(Repository repo)
    {
      this.repo = repo;
      this.Scopes = new List<ScopeRef>();
    }


    public string ScopeName => this.scopeName;


    void IRepositoryAwareObject.SetRepository(Repository repo)
    {
      this.repo = repo;
    }

    protected Repository Repository => this.repo;

    [Obsolete("Use Repository property and Repository parameter in constructor")]
    public IRepositoryConnector RepositoryConnector { get; set; }


    protected internal IList<ScopeRef> Scopes { get; private set; }

    #region Public Access Only
    public IEnumerable<ISymbol> Symbols => this.symbols.Values;

    /// <summary>
    /// Yields plain symbols and then named scopes, skipping nulls. A named scope that is not loaded
    /// while the scope has no repository comes back null from GetNamedScopes and is skipped.
    /// </summary>
    public IEnumerable<ISymbol> NamedSymbols()
    {
      foreach (var symbol in Symbols)
      {
        if (symbol is null) continue;
        yield return symbol;
      }

      foreach (var namedScope in GetNamedScopes())
      {
        if (namedScope is null) continue;
        yield return namedScope as ISymbol;
      }
    }

    /// <summary>
    /// For key a.b, the qualified step asks scope a for b. If that yields nothing, the same key is
    /// tried as a named scope and then as a plain symbol. A null key returns null.
    /// </summary>
    public virtual ISymbol GetSymbol(ISymbolKey symbolKey, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
      ISymbol result = null;
      if (symbolKey != null)
      {
        result = TryGetAsQualifiedSymbol(symbolKey, result, exceptionHandler, cancellationToken);

        if (result == null)
        {
          result = TryGetAsNamedContext(symbolKey, result, exceptionHandler, cancellationToken);

          if (result == null)
            result = TryGetAsLocalSymbol(symbolKey, result);
        }
      }

      return result;
    }

    public void AddSymbol(ISymbol symbol)
    {
      if (symbol == null)
      {
        throw new ArgumentException("Symbol parameter can not be null");
      }

      // The symbol gets this scope's repository before being stored, so it can load and store
      // itself later.
      if (symbol is IRepositoryAwareObject item)
        item.SetRepository(this.repo);

      if (symbol is IScopeSymbol scope)
        AddScopeSymbol(scope);
      else
        symbols.AddSafe(symbol.Key, symbol);
    }

    /// <summary>
    /// An unnamed scope is reached through the Scopes references and is also held strongly until
    /// Close.
    /// </summary>
    public void AddScope(IScope newScope)
    {
            newScope.SetRepository(this.repo);

      var reference = new ScopeRef(newScope);
      Scopes.AddSafe(reference);
      // Close sets the list to null, so it is rebuilt here to let adds after Close still work.
      if (this.scopesHardRefs == null)
        this.scopesHardRefs = new List<IScope>();
      scopesHardRefs.AddSafe(newScope);
    }

    /// <summary>
    /// Nothing is stored without a repository or when ignoreChanges is set, and the strong
    /// references are then kept. Otherwise this scope is stored first. Each held child is then
    /// either closed recursively, which stores its own children too, or just stored.
    /// </summary>
    public void Close(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default, bool ignoreChanges = false, bool closeNestedScopes = false)
    {
      if (this.repo is null || ignoreChanges)
        return;

      this.repo.Store(this, exceptionHandler, cancellationToken);

      if (this.scopesHardRefs == null)
        return;

      foreach (var scope in this.scopesHardRefs)
      {
        if (closeNestedScopes)
          scope.Close(exceptionHandler, cancellationToken, false, true);
        else
          this.repo.Store(scope, exceptionHandler, cancellationToken);
      }

      // Drops the strong references; children stay reachable through Scopes and namedScopes.
      this.scopesHardRefs = null;
    }




    /// <summary>
    /// Enumerates only the unnamed child references; named scopes are not included.
    /// </summary>
    public IEnumerator<ScopeRef> GetEnumerator() => Scopes.GetEnumerator();
    #endregion

    #region Private Methods
    IEnumerator IEnumerable.GetEnumerator() => Scopes.GetEnumerator();

    private void AddScopeSymbol(IScopeSymbol scope)
    {
            scope.SetRepository(this.repo);

      var refe = new ScopeRef(scope);
      namedScopes.AddSafe(scope.Key, refe);
      if (this.scopesHardRefs == null)
        this.scopesHardRefs = new List<IScope>();
      scopesHardRefs.AddSafe((IScope)scope);
    }


    private ISymbol TryGetAsLocalSymbol(ISymbolKey symbolKey, ISymbol result)
    {
      if (this.symbols.ContainsKey(symbolKey))
      {
        result = this.symbols[symbolKey];
      }

      return result;
    }

    private ISymbol TryGetAsNamedContext(ISymbolKey symbolKey, ISymbol result, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
      if (this.namedScopes.TryGetValue(symbolKey, out var context))
      {
        // Uses the loaded item if there is one, else loads it from the repository; the cast throws
        // if the scope is not an ISymbol.
        result = (ISymbol)(context.Item ?? context.GetItem(this.repo, exceptionHandler, cancellationToken));
      }

      return result;
    }

    private ISymbol TryGetAsQualifiedSymbol(ISymbolKey symbolKey, ISymbol result, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
      if (symbolKey is IQualifiedSymbolKey qualifiedSymbolKey)
      {
        result = GetSymbol(qualifiedSymbolKey, exceptionHandler, cancellationToken);
      }

      return result;
    }


    /// <summary>
    /// Removes the entry from namedScopes and the strong list only; the Scopes list is left
    /// unchanged.
    /// </summary>
    private void RemoveScopeSymbol(IScopeSymbol scopeSymbol)
    {
      this.namedScopes.RemoveSafe<Dictionary<ISymbolKey, ScopeRef>, ISymbolKey, ScopeRef>(scopeSymbol.Key);
      var hardRefs = this.scopesHardRefs;
      hardRefs?.RemoveSafe((IScope)scopeSymbol);
    }

    /// <summary>
    /// For a.b.c, this finds a here (as a named scope or a plain symbol). If a is a scope, it is
    /// asked for b.c, and that scope handles b.c the same way. The result is null when the first
    /// part is missing or is not a scope.
    /// </summary>
    protected virtual ISymbol GetSymbol(IQualifiedSymbolKey symbolKey, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
      ISymbol result = null;
      if (GetSymbol(symbolKey.ParentKey, exceptionHandler, cancellationToken) is IScope qualifiedSearch)
      {
        result = qualifiedSearch.GetSymbol(symbolKey.PruneParent(), exceptionHandler, cancellationToken);
      }

      return result;
    }
    public void RemoveSymbol(ISymbol symbol)
    {
      if (symbol == null)
      {
        throw new ArgumentException("Symbol parameter can not be null");
      }

      if (symbol is IScopeSymbol scopeSymbol)
        RemoveScopeSymbol(scopeSymbol);
      else
        this.symbols.RemoveSafe<Dictionary<ISymbolKey, ISymbol>, ISymbolKey, ISymbol>(symbol.Key);
    }

    /// <summary>
    /// Yields null for a reference whose item is not loaded when this scope has no repository.
    /// </summary>
    protected internal IEnumerable<IScope> GetNamedScopes()
    {
      foreach (var scopeRef in this.namedScopes.Values)
      {
        var retValue = scopeRef.Item ?? (this.repo is null ? null : scopeRef.GetItem(this.repo));

        yield return retValue;
      }
    }


    #endregion

    [ExcludeFromCodeCoverage]
    protected override RepositoryItemBuilder CreateBuilder()
    {
      return new RepositoryItemBuilder<Scope>(ScopeName);
    }

    #region Comunication

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class ScopeSerializer : ScopeItemSerializer<Scope>
    {
      public override long Key => 638847430499361720l;

      protected override Scope CreateObject(SerializerContext ctx)
      {
        return new Scope();
      }


    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected abstract class ScopeItemSerializer<T> : RepositoryItem.Serializer<T> where T : Scope
    {
      /// <summary>
      /// The read order must match SerializeItem: symbols, named scopes, child references, name,
      /// then subclass data.
      /// </summary>
      protected sealed override void DeserializeItem(T node, SerializerContext ctx)
      {
        node.symbols = ctx.ReadCollection<Dictionary<ISymbolKey, ISymbol>, ISymbolKey, ISymbol>(
          n => new Dictionary<ISymbolKey, ISymbol>(n),
          ctx2 => (ISymbolKey)ctx2.Read(),
          ctx2 => (ISymbol)ctx.Read());

        node.namedScopes = ctx.ReadCollection<Dictionary<ISymbolKey, ScopeRef>, ISymbolKey, ScopeRef>(
          n => new Dictionary<ISymbolKey, ScopeRef>(n),
          ctx2 => (ISymbolKey)ctx2.Read(),
          ctx2 => (ScopeRef)ctx.Read());

        node.Scopes = ctx.ReadCollection<List<ScopeRef>>(
          n => new List<ScopeRef>(n),
          (n, collection, ctx2) => collection.Add((ScopeRef)ctx2.Read()));

        node.scopeName = (string)ctx.Read();


        DeserializeScope(node, ctx);
      }

      protected virtual void DeserializeScope(T node, SerializerContext ctx)
      {

      }

      /// <summary>
      /// Any change to this order needs the same change in DeserializeItem.
      /// </summary>
      protected sealed override void SerializeItem(T node, SerializerContext ctx)
      {
        ctx.Write(node.symbols, (k, ctx2) => ctx2.Write(k), (v, ctx2) => ctx2.Write(v));
        ctx.Write(node.namedScopes, (k, ctx2) => ctx2.Write(k), (v, ctx2) => ctx2.Write(v));
        ctx.Write(node.Scopes, (e, ctx2) => ctx2.Write(e));
        ctx.Write(node.scopeName);
        SerializeScope(node, ctx);
      }
      protected virtual void SerializeScope(T node, SerializerContext ctx)
      {

      }
    }
    #endregion
  }
}
