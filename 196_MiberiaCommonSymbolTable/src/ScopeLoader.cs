/*
 * Builds a tree of scopes with a stack of scope builders whose bottom entry is the root given to
 * the constructor. Symbols are added to the builder on top. Adding a scope symbol with pushing on,
 * or calling CreateScope, attaches a new child builder to the top builder and pushes it, so later
 * additions go inside it until CloseScope pops and closes it. The repository is set on the root,
 * on each pushed builder and on repository-aware symbols.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Miberia.Common.SymbolTable;

public class ScopeLoader : Interfaces.IScopeLoader
{
    private readonly Repository repo;

    protected readonly Stack<Interfaces.IScopeBuilder> scopeStack;

    [Obsolete("Use ScopeLoader(Repository, IScope)")]
    protected ScopeLoader(Interfaces.IScope scope, Interfaces.IRepositoryConnector repo)
        : this(repo.Repository, scope)
    {
    }

    public int ScopeStackCount => scopeStack.Count;

    public Interfaces.IScopeBuilder? CurrentScope
    {
        get
        {
            return this.scopeStack is not null && this.scopeStack.Count > 0
                ? this.scopeStack.Peek()
                : null;
        }
    }
    /// <summary>
    /// A Stack enumerates from top to bottom, so its last element is the root pushed by the
    /// constructor.
    /// </summary>
    public Interfaces.IScopeBuilder? RootScope => this.scopeStack?.LastOrDefault();

    protected internal ScopeLoader(Repository repo, Interfaces.IScope scope)
    {
        this.repo = repo;
        scopeStack = new Stack<Interfaces.IScopeBuilder>();
        scope.SetRepository(repo);
        scopeStack.Push(scope.ToBuilder(true));
    }

    public virtual void AddScope(Interfaces.IScope scope)
    {

    }
    public void AddSymbol(Interfaces.ISymbol symbol)
    {
        AddSymbol(symbol, true);
    }
    public void AddSymbol(Interfaces.ISymbol symbol, bool pushToStack)
    {
        var scopeOnStack = symbol as Interfaces.IScope;
        // A symbol equal to the scope of any stacked builder is not added to the top builder
        // again, but if it is a scope symbol it is still pushed.
        var isOnStack = scopeOnStack is not null && scopeStack.Any(ancestor => ancestor.ToScope() == scopeOnStack);
        if (pushToStack)
        {
            if (symbol is Interfaces.IScopeSymbol symbolScope)
            {
                // The cast throws if the scope symbol is not a Scope.
                var symbolBuilder = ((Scope)symbolScope).ToBuilder(false);
                symbolBuilder.SetRepository(this.repo);
                if (!isOnStack)
                {
                    scopeStack.Peek().AddScope(symbolBuilder);
                }
                scopeStack.Push(symbolBuilder);
                return;
            }
        }
        if (!isOnStack)
        {
            scopeStack.Peek().AddSymbol(symbol);
        }
        if (symbol is IRepositoryAwareObject item)
        {
            item.SetRepository(this.repo);
        }
    }
    public void CreateScope()
    {
        var scope = new Scope(repo).ToBuilder(false);
        scopeStack.Peek().AddScope(scope);
        scopeStack.Push(scope);
    }
    /// <summary>
    /// The root can be popped as well, and after that CurrentScope is null while AddSymbol and
    /// CreateScope throw on the empty stack.
    /// </summary>
    public bool CloseScope(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        if (scopeStack.Count > 0)
        {
            scopeStack.Pop().Close(exceptionHandler, cancellationToken);
            return true;
        }
        return false;
    }
    public void PersistRevision(Interfaces.IScope revisedScope, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        if (revisedScope is Scope scope)
        {
            ((Scope.Builder)scope.ToBuilder(true)).PersistAsRevision(exceptionHandler, cancellationToken);
        }
    }
    public void AddSymbols(Scope scope, Func<Interfaces.ISymbol, Interfaces.ISymbol>? filter = null)
    {
        if (scope is null)
        {
            return;
        }
        // Each symbol goes through AddSymbol with pushing on, so once a scope symbol is pushed,
        // the later symbols of this loop are added inside it. A filter result of null drops the
        // symbol.
        foreach (var symbol in scope.Symbols)
        {
            if (filter == null)
            {
                AddSymbol(symbol);
            }
            else
            {
                var newSymbol = filter(symbol);
                if (newSymbol != null)
                {
                    AddSymbol(newSymbol);
                }
            }
        }
    }

    /// <summary>
    /// Pops the top builder without calling Close on it, and returns null on an empty stack.
    /// </summary>
    internal virtual Interfaces.IScopeBuilder? CloseScopeMock()
    {
        if (scopeStack.Count <= 0)
        {
            return null;
        }
        return scopeStack.Pop();
    }

}
