using System.Collections.Generic;
using System.Linq;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Zenletia.Common.Store;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Scope loader that also remembers the root scope, so symbols can be added at the root regardless
/// of how deep the scope stack currently is.
/// </summary>
public class SclScopeLoader : ScopeLoader, ISclScopeLoader
{
    internal SclScopeLoader(IScope scope, Repository repository, bool persistOnLoad = true) : base(repository, scope, persistOnLoad)
    {
        TheRoot = scope;
    }

    /// <summary>
    /// Enters a scope only if the current scope already holds a symbol of that name that is itself
    /// a scope; otherwise the stack is left unchanged and false is returned.
    /// </summary>
    public bool OpenScope(IScope scope)
    {
        var symbolKey = SclSymbolKeyFactory.CreateKey(scope.Name);
        var symbol = CurrentScope.GetSymbol(symbolKey);

        if (symbol is not IScope aScope) return false;

        ScopeStack.Push(aScope);
        return true;
    }

    /// <summary>
    ///
    ///             Implements 2 phases for resolving dependencies between symbols:
    ///             1. In the first phase we visit all the dependencies of every symbol in the symbol table.
    ///             Here we resolve the unresolved symbols that correspond to the inheritances of a class
    ///             2. In the second phase we resolve the rest of the dependencies like:
    ///                 + Declared types in source code
    ///                 + parameters types
    ///             and we add inherited symbol into their corresponding classes
    /// </summary>
    public void EndLoading(ISclSymbolTableLoaderContext ctx)
    {
        foreach (var dinfo in ctx.InheritanceDependencyDict.Values)
        {
            dinfo.ResolveDependencies(ctx.InheritanceDependencyDict);
        }

        // Sorting by dependencies puts parents before the classes that inherit from them, so a
        // parent has already gained its own inherited members before they are copied down.
        var dependenciesToUpdate = TopologicalSort.Sort(ctx.InheritanceDependencyDict.Values, x => x.Dependencies, new SymbolDependencyInfo.InfoEqualityComparer());
        foreach (var unresolvedSymbols in dependenciesToUpdate.Where(s => s.Dependencies.Any()))
        {
            foreach (var currentDependency in unresolvedSymbols.Dependencies)
            {
                foreach (var dependency in currentDependency.Symbol.GetAllSymbols())
                {
                    // Only non-private members are inherited, and a member the class already
                    // declares under the same key is kept, which lets overrides win over the
                    // parent's version.
                    bool shouldAddDependency = dependency is ISclSymbolWithAccessModifier { AccessModifier: not AccessModifier.Private } &&
                                               unresolvedSymbols.Symbol.GetSymbol(dependency.Key) is null;
                    if (shouldAddDependency)
                    {
                        unresolvedSymbols.Symbol.AddSymbol(dependency);
                    }
                }
            }
        }
    }

    /// <summary>
    ///
    /// This method is an ad-hoc solution added when dotty parser creates an ImportAllTerm. An ImportAllTerm belongs to the
    /// first top-level statement in a file and holds a list of the symbols visible (without explicit import) to every statement
    /// in the file (Public symbols inside of the ImportAllTerm cannot be sent to use directly because ImportAllTerm is an expression
    /// and cannot be a top-level statement).
    /// This method, then, allows symbols inside of an ImportAllTerm to be added in root scope in case the symbol table loader starts
    /// reading the file from that first statement.
    ///
    /// </summary>
    public void AddSymbolInRootScope(ISclSymbol symbol)
    {
        // Does nothing when the loader was built without a root scope.
        TheRoot?.AddSymbol(symbol);
    }

    private IScope TheRoot { get; set; }

    public Stack<IScope> ScopeStack => scopeStack;
}
